/*
 * A familiar that glides to TargetPosition over 2f with InOutSine easing. Once that move's time
 * has passed, it fires purple knife rings at an interval set by difficulty. Each volley issues the
 * same ring four times, differing only in the 0.05f * i argument (0, 0.05, 0.1, 0.15). Every other
 * volley is turned by half the ring spacing, so its knives fall between the previous ones.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_Lock_U
{
    public class UpperShooter : FamiliarEnemy.CLikeShotUniqueAct
    {
        private Vector2 TargetPosition;

        public UpperShooter(Vector2 Pos)
        {
            TargetPosition = Pos;
        }

        public override void Start()
        {
            base.Start();
            Enemy.Move(Enemy.getPosition(), TargetPosition, 2f, BaseEnemy.MovingOrder.moveType.InOutSine);
            StartMicroThread(Shoot());
        }

        private IEnumerator Shoot()
        {
            yield return 2f;
            float Dif_Span;
            float Dif_Speed;
            int Dif_WayNum;
            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    Dif_Span = 2f;
                    Dif_Speed = 2f;
                    Dif_WayNum = 5;
                    break;
                case GameMaster.eDifficulty.Normal:
                    Dif_Span = 1.6f;
                    Dif_Speed = 2.5f;
                    Dif_WayNum = 7;
                    break;
                default:
                    Dif_Span = 1.2f;
                    Dif_Speed = 3f;
                    Dif_WayNum = 9;
                    break;
            }
            var while_index = 0;
            while (true)
            {
                float angle;
                // Even volleys fire at 0° and odd volleys at half the spacing. On Normal, 7 ways
                // give a spacing of 360/7 ≈ 51.4° and an offset of 25.7°.
                if (while_index%2 == 0) angle = 0;
                else angle = 360f/Dif_WayNum/2f;
                for (int i = 0; i < 4; i++)
                {
                    BulletFactory.CreateNWay01(BulletFactory.ShotAType.KNIFE, ShotAInfo.Color.PURPLE, Enemy.getPosition(), Dif_WayNum,
                                               360f/Dif_WayNum, Dif_Speed, angle, 0f, 0f, null, ShotA.SDType.PLAYER, true, false, 0.05f*i, null, true);
                }
                yield return Dif_Span;
                while_index += 1;
            }
        }
    }
}
