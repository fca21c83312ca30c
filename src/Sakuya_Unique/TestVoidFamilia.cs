/*
 * A familiar that moves by its constructor values. 0.1f after Start, it fires one red kunai every
 * 0.09f until its living time reaches DelTime, then deletes itself.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_Unique
{
    public class TestVoidFamilia : FamiliarEnemy.CLikeShotUniqueAct
    {

        float DelTime;

        public TestVoidFamilia(float Speed, float Angle, float Accel, float AngularVel, float DelTime)
        {
            this.Angle = Angle;
            this.Speed = Speed;
            Aceleration = Accel;
            AngularVelocity = AngularVel;
            this.DelTime = DelTime;
        }

        public override void Start()
        {
            base.Start();
            StartMicroThread(Delete());
        }

        IEnumerator Delete()
        {
            yield return 0.1f;
            while (true)
            {
                BulletFactory.CreateShot01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED, Enemy.getPosition(), 1.0f, 0.0f, 6.0f,0,
                                          10f, ShotA.SDType.PLAYER, true, true);
                yield return (0.09f);
                // The check comes after each wait, so at least one kunai always fires. With
                // DelTime 1, shots go out at 0.1, 0.19, ... 0.91, ten in all, and the check at 1.0
                // deletes.
                if (DelTime <= Enemy.getLivingTime())
                    Enemy.Delete();
            }

        }

    }
}
