/*
 * A shot action that waits 0.1f, then emits a kunai of color c every 0.09f at Shot.Angle + angle,
 * in ABSOLUTE mode, for as long as the shot's thread runs.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_Unique
{
    public class UniqueSudare : ShotA.CUniqueAction
    {
        float angle;
        ShotAInfo.Color c;

        public UniqueSudare(float Angle, ShotAInfo.Color c)
        {
            angle = Angle;
            this.c = c;
        }

        public override void Initialize()
        {
            StartMicroThread(SideShot());
        }

        private IEnumerator SideShot()
        {
            yield return 0.1f;
            while (true)
            {
                // The offset is added to the current heading each time, so the side shots follow
                // the carrier's turns: heading 30 with angle 90 fires at 120.
                BulletFactory.CreateShot01(BulletFactory.ShotAType.KUNAI, c, Shot.getPosition(), 0,
                    Shot.Angle + angle, 6f,0, 10f, ShotA.SDType.ABSOLUTE, true, true);
                yield return (0.09f);
            }
        }

    }

}
