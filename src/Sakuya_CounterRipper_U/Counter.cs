/*
 * Mirrors a shot's heading left to right whenever the shot crosses x = -5 or x = 5. After each
 * flip it ignores the walls for 0.5f, so the shot can move back inside before it is tested again.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_CounterRipper_U
{
    public class Counter : ShotA.CUniqueAction
    {
        private bool cstop;
        public Counter()
        {
        }

        public override void MainLoop()
        {
            if (!cstop)
            {
                if (Shot.getPosition().x < -5 || Shot.getPosition().x > 5)
                {
                    StartMicroThread(Stop());
                    rotate();
                }
            }
        }

        private void rotate()
        {
            Vector2 Normalvec = Tools.GetUnitVector(Shot.Angle);
            // Negating the x component reflects the heading across the vertical axis, so a shot
            // moving right and up now moves left and up.
            Normalvec.x *= -1;
            Shot.Angle = Tools.GetAngle(Vector2.zero, Normalvec);
        }

        private IEnumerator Stop()
        {
            cstop = true;
            yield return 0.5f;
            cstop = false;
        }
    }
}
