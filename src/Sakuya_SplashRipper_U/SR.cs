/*
 * SR is a familiar with 1800 HP that moves by its constructor's speed, angle, acceleration and
 * minimum speed. 0.6f after Initialize, it launches one red shot carrying ParaChild. ParaChild
 * waits 0.3f, bursts at the shot's position into two aqua kunai rings and a red parallel row, then
 * deletes its carrier shot. Difficulty sets the burst size: Easy 8 + 8 + 1 = 17 kunai, Normal 10 +
 * 10 + 3 = 23, Hard 12 + 12 + 5 = 29.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_SplashRipper_U
{
    public class SR : FamiliarEnemy.CLikeShotUniqueAct
    {
        public SR(float Speed, float Angle, float Accel, float MinSpeed)
        {
            this.Angle = Angle;
            this.Speed = Speed;
            Aceleration = Accel;
            this.MinSpeed = MinSpeed;
        }

        public override void Initialize()
        {
            Enemy.setMaxHP(1800);
            StartMicroThread(Shoot());
        }

        public IEnumerator Shoot()
        {
            yield return 0.6f;
            
            var Pa = BulletFactory.CreateShotA(Enemy.getPosition(), BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.RED);
            // The carrier gets speed 8 with angle 180 under ShotA.SDType.PLAYER. Its path decides
            // where the burst happens.
            Pa.SetFirstShotData(8f, 180f, 0f, 0f, null, ShotA.SDType.PLAYER, true);
            Pa.SetUniqueAction(new ParaChild());
            Pa.FireShot();
        }
    }

    public class ParaChild : ShotA.CUniqueAction
    {
        public ParaChild()
        {
        }

        public override void Initialize()
        {
            StartMicroThread(Shoot());
        }

        public IEnumerator Shoot()
        {
            float Dif_Speed;
            int Dif_WayNum;
            int Dif_ParaNum;
            // Any difficulty not listed takes the largest values.
            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    Dif_Speed = 2.8f;
                    Dif_WayNum = 8;
                    Dif_ParaNum = 1;
                    break;
                case GameMaster.eDifficulty.Normal:
                    Dif_Speed = 4.1f;
                    Dif_WayNum = 10;
                    Dif_ParaNum = 3;
                    break;
                default:
                    Dif_Speed = 5.5f;
                    Dif_WayNum = 12;
                    Dif_ParaNum = 5;
                    break;
            }
            yield return 0.3f;

            var ShA =
                BulletFactory.CreateNWay(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.AQUA, Shot.getPosition(), Dif_WayNum,
                                         360f/Dif_WayNum, Dif_Speed, 0, 0, 0, null, ShotA.SDType.PLAYER, true, true);

            // This is the same ring as ShA, plus the extra 0.066666f argument. It is fired below
            // with FireShot(true) instead of FireShot().
            var ShA2 =
                BulletFactory.CreateNWay(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.AQUA, Shot.getPosition(), Dif_WayNum,
                                         360f/Dif_WayNum, Dif_Speed, 0, 0, 0, null, ShotA.SDType.PLAYER, true, true, 0.066666f);

            // Fires Dif_ParaNum kunai at 0.25 spacing, so on Hard the five shots span 1.0 across.
            var ShA3 =
                BulletFactory.CreateParallelShot(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED, Shot.getPosition(), Dif_ParaNum, 0.25f,
                                         Dif_Speed, 0, 0, 0, null, ShotA.SDType.PLAYER, true, true);
            foreach (var s in ShA)
            {
                s.FireShot();
            }
            foreach (var s in ShA2)
            {
                s.FireShot(true);
            }
            foreach (var s in ShA3)
            {
                s.FireShot();
            }
            Shot.Delete(false);
        }
    }
}
