/*
 * Mine-style familiar behavior. The constructor stores motion values, a trigger time and a spin
 * flag. MainLoop polls the owner's living time and, once it reaches that time, starts Shoot
 * exactly once. Shoot fires six colored crystal rings from the familiar's position and then
 * deletes it. Difficulty is read only when Shoot starts, so a later change does not alter a burst
 * already in progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace Meirin_Bomber_U
{
	public class Bomber : FamiliarEnemy.CLikeShotUniqueAct
	{
        /// <summary>
        /// Trigger threshold in the units of Enemy.getLivingTime, compared with &gt;= in MainLoop.
        /// </summary>
        private float time;
        private bool Rotflag;

        /// <summary>
        /// Cleared as soon as Shoot is started, so MainLoop, which keeps being called, never starts
        /// a second burst.
        /// </summary>
        private bool threadFlag = true;

		//機雷
		public Bomber(float Speed, float Angle, float Accel, float MinSpeed, float deadtime, bool rflag)
		{
            
			this.Angle = Angle;
			this.Speed = Speed;
			Aceleration = Accel;
            this.MinSpeed = MinSpeed;
            time = deadtime;
            Rotflag = rflag;
            
		}

        public override void Initialize()
        {
            Enemy.setMaxHP(3000);
        }

        public override void MainLoop()
        {
            if (threadFlag && (Enemy.getLivingTime() >= time))
            {
                StartMicroThread(Shoot());
                threadFlag = false;
            }
        }

		//撃つ
		public IEnumerator Shoot()
		{


            #region DIFC
            float Dif_MaxSpeed;      //最大速度
            int Dif_WayNum;         //撃つ数
            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    Dif_MaxSpeed = 2.3f;
                    Dif_WayNum = 5;
                    break;
                case GameMaster.eDifficulty.Normal:
                    Dif_MaxSpeed = 4f;
                    Dif_WayNum = 8;
                    break;
                case GameMaster.eDifficulty.Hard:
                case GameMaster.eDifficulty.Lunatic:
                default :

                    Dif_MaxSpeed = 6f;
                    Dif_WayNum = 10;
                    break;
            }
			#endregion
			// Drawn once, so every ring in the burst starts from the same base angle. For example,
			// Normal gives 8 ways spaced 360/8 = 45 degrees apart from this angle.
			float angle = GameMaster.RandomRangef(0, 360);

            ShotAInfo.Color col = ShotAInfo.Color.RED;
            // Six rings, one per color in the order green, aqua, orange, yellow, red, purple. The
            // RED starting value is always overwritten before use.
            for (int i = 0; i < 6; i++)
            {
                switch (i)
                {
                    case 0: col = ShotAInfo.Color.GREEN;   break;
                    case 1: col = ShotAInfo.Color.AQUA;    break;
                    case 2: col = ShotAInfo.Color.ORANGE;  break;
                    case 3: col = ShotAInfo.Color.YELLOW;  break;
                    case 4: col = ShotAInfo.Color.RED;     break;
                    case 5: col = ShotAInfo.Color.PURPLE;  break;
                }

                ShotA[] ShAry = BulletFactory.CreateNWay(BulletFactory.ShotAType.CRYSTAL, col,
                    Enemy.getPosition(), Dif_WayNum, 360f / Dif_WayNum, 0.5f,
                    angle, 4f, 0f, Dif_MaxSpeed, ShotA.SDType.ABSOLUTE, true, true, 0.4f, Rotflag);

                // Each shot is fired as soon as its ring is built, before the pause that separates
                // it from the next ring.
                foreach (ShotA e in ShAry) e.FireShot(true);

                yield return 1.0f / 30f;
            }
			// Deletion follows the sixth ring, so the familiar removes itself at the end of its
			// own burst.
			Enemy.Delete();
		}
	}
}
