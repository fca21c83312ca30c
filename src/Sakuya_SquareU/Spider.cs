/*
 * A familiar that moves by its constructor values and deletes itself once its living time reaches
 * DelTime.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_SquareU
{
    public class Spider : FamiliarEnemy.CLikeShotUniqueAct
    {
        float DelTime;
        public Spider(float Speed, float Angle, float Accel, float AngularVel, float DelTime)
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
            yield return 0.1f;
            while (true)
            {
                // This is checked once per 1f after a 0.1f start, so deletion can come up to 1
                // after DelTime. With DelTime 2.5, the checks at about 0.1, 1.1 and 2.1 fail, and
                // the check at 3.1 deletes.
                if (DelTime <= Enemy.getLivingTime())
                    Enemy.Delete();
                yield return 1f;
            }
        }

    }
}
