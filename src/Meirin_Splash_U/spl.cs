/*
 * Color-bound burst familiar. The constructor fixes a bullet color and Initialize starts nothing,
 * so the single ring in Splash fires only when Splash is called on it; Splash then deletes the
 * familiar. Shoot is a separate repeating pattern that, once running, fires a player-aimed series
 * every 1.2 after a short first delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace Meirin_Splash_U
{
    public class spl : FamiliarEnemy.CLikeShotUniqueAct
    {
        //色
        private ShotAInfo.Color Col;

        public spl(ShotAInfo.Color color)
        {
            Col = color;
        }

        public override void Initialize()
        {

        }

        public void Splash()
        {
            #region DIFC
            float Dif_Speed;         //玉の速さ
            int Dif_Num;            //撃つ数
            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    Dif_Speed = 2.0f;
                    Dif_Num = 2;
                    break;
                case GameMaster.eDifficulty.Normal:
                    Dif_Speed = 3.2f;
                    Dif_Num = 3;
                    break;
                case GameMaster.eDifficulty.Hard:
                case GameMaster.eDifficulty.Lunatic:
                default :
                    Dif_Speed = 4.5f;
                    Dif_Num = 4;
                    break;
            }

            #endregion
            // Random base angle per splash, with Dif_Num ways spaced 360/Dif_Num apart. For
            // example, Hard gives 4 bullets 90 degrees apart.
            ShotA[] shot01 = BulletFactory.CreateNWay(BulletFactory.ShotAType.NORMAL_M, Col,
                                                Enemy.getPosition(), Dif_Num, 360f / Dif_Num, 0.5f,
                                                GameMaster.RandomRangef(0, 360), 4, 0, Dif_Speed,
                                                ShotA.SDType.ABSOLUTE, true, true, null, null);

            for (int i = 0; i < shot01.Length; i++)
            {
                shot01[i].FireShot(false);
            }
            // Skips Delete when Enemy evaluates false; the bullets are already fired either way.
            if (Enemy) Enemy.Delete();
        }

        
        IEnumerator Shoot()
        {
            #region DIFC
            float Dif_Accel;                 //加速度
            int Dif_SeriesNum;              //撃つ数
            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    Dif_Accel = 0;
                    Dif_SeriesNum = 2;
        	        break;
                case GameMaster.eDifficulty.Normal:
                    Dif_Accel = 1.5f;
                    Dif_SeriesNum = 4;
        	        break;
                case GameMaster.eDifficulty.Hard:
                case GameMaster.eDifficulty.Lunatic:
                default :
                    Dif_Accel = 4;
                    Dif_SeriesNum = 5;
        	        break;
            }
            #endregion
        	yield return 0.1f;
            while (true)
            {
				// Speed stays at 3 on every difficulty. Only the series count (2, 4, 5) and the
				// acceleration value (0, 1.5, 4) change.
				BulletFactory.CreateSeriesShot01(BulletFactory.ShotAType.EDGE, Col,
                                            Enemy.getPosition(), Dif_SeriesNum, 1f / 30f, 3, 0, Dif_Accel, 0,
			                                10, ShotA.SDType.PLAYER, true, true, null, true);
				// Fixed 1.2 period between series, independent of difficulty.
				yield return 1.2f;
            }
        }
    }
}
