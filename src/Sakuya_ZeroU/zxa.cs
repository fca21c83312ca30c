/*
 * A familiar that moves by its constructor values. 0.1f after Initialize, it fires one red kunai
 * per 1f until its living time reaches DelTime.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_ZeroU
{
    public class zxa : FamiliarEnemy.CLikeShotUniqueAct
    {
        private float DelTime;
        public zxa(float Speed, float Angle, float Accel, float AngularVel, float DelTime)
        {
            this.Angle = Angle;
            this.Speed = Speed;
            Aceleration = Accel;
            AngularVelocity = AngularVel;
            this.DelTime = DelTime;
        }

        public override void Initialize()
        {
            StartMicroThread(Delete());
        }

        private IEnumerator Delete()
        {
            yield return 0.1f;
            while (true)
            {
                BulletFactory.CreateShot01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED, Enemy.getPosition(), 5.0f, 0.0f, 0.0f,0,
                                          10f, ShotA.SDType.PLAYER, true, true);
                yield return 1f;
                // The check comes after each 1f wait, so at least one kunai fires. With DelTime 3,
                // kunai go out at about 0.1, 1.1 and 2.1, and the check at 3.1 deletes.
                if (DelTime <= Enemy.getLivingTime())
                    Enemy.Delete();
            }

        }

    }
}
