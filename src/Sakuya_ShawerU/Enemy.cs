/*
 * The constructor copies the motion values into the base action, and Initialize starts the firing
 * loop.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_ShawerU
{
    /// <summary>
    /// Familiar that drops blue orbs straight down from rest, accelerating at a random 1–3, every
    /// 0.2 s, until DelTime has passed.
    /// </summary>
    public class Enemy : FamiliarEnemy.CLikeShotUniqueAct
    {
        float DelTime;
        public Enemy(float Speed, float Angle, float Accel, float AngularVel, float DelTime)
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

        IEnumerator Delete()
        {
            while (true)
            {
                BulletFactory.CreateShot01(BulletFactory.ShotAType.DOUBLE_CIRCLE, ShotAInfo.Color.BLUE, Enemy.getPosition(), 0.0f, 270,
                    Random.Range(1f,3f));
                yield return 0.2f;
                // Living time is checked only after each 0.2f wait, so one orb always drops before
                // the first check. Deletion can come up to about 0.2 after DelTime: with DelTime
                // 1, the check first passes at the fifth wait.
                if (DelTime <= Enemy.getLivingTime())
                    Enemy.Delete();
            }

        }

    }
}
