/*
 * Sets up a familiar with the speed, angle, acceleration and angular velocity its creator passes
 * in, and gives it 2000 HP. When it starts, a coroutine fires a red N-way fan centred on the
 * familiar's Angle, with the number of ways and the shot speed chosen by difficulty.
 */
using UnityEngine;
using System.Collections;

namespace Remilia_GunWall_U
{
    /// <summary>
    /// Bfamilia
    /// </summary>
    public class Bfamilia : FamiliarEnemy.CLikeShotUniqueAct
    {




        public Bfamilia(float Speed, float Angle, float Accel, float AngularVel)
        {
            this.Angle = Angle;
            this.Speed = Speed;
            this.Aceleration = Accel;
            this.AngularVelocity = AngularVel;
        }

        //初期化
        public override void Initialize()
        {
            this.Enemy.setMaxHP(2000);
        }

        //実行
        public override void Start()
        {
            base.Start();
            StartMicroThread( Shoot());
        }

        //射撃
        private IEnumerator Shoot()
        {
            // Dif_Span is 1 on every difficulty; only the number of ways and the speed change.
            int Dif_WayNum;
            float Dif_Span;
            float Dif_Speed;
            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    Dif_WayNum = 1;
                    Dif_Span = 1;
                    Dif_Speed = 2;
                    break;
                case GameMaster.eDifficulty.Normal:
                    Dif_WayNum = 2;
                    Dif_Span = 1;
                    Dif_Speed = 2.5f;
                    break;
                default:
                    Dif_WayNum = 3;
                    Dif_Span = 1;
                    Dif_Speed = 3;
                    break;
            }
            while (true)
            {

                // Spacing is 50f / Dif_WayNum, so Normal fires 2 ways 25 degrees apart and Hard
                // fires 3 ways about 16.7 degrees apart around Angle.
                BulletFactory.CreateNWay01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED, Enemy.getPosition(), Dif_WayNum, 50f / Dif_WayNum, Dif_Speed, Angle, 0, 0, null, ShotA.SDType.ABSOLUTE, true, true, null, null, false);
                yield return Dif_Span;



                break;

            }
        }




    }
}
