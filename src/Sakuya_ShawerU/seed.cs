/*
 * A shot action that steers its shot toward the player at homing degrees per unit of
 * GameMaster.dt. It steers only while the shot's living time is between 1 and 5, and leaves the
 * heading alone outside that window.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_ShawerU
{
    public class seed : ShotA.CUniqueAction
    {
        private float homing;
        public seed(float homing)
        {
            this.homing = homing;
        }

        public override void Initialize()
        {
            StartMicroThread(curve());
        }

        private IEnumerator curve()
        {
            while (true)
            {
                float tmpAngle = Shot.Angle%360f;
                if (tmpAngle < 0)
                {
                    tmpAngle += 360;
                }

                // This is the heading minus the bearing to the player, wrapped back into 0 to 360.
                // For example, heading 10 with the player at 350 gives -340 + 360 = 20. That is
                // below 180, so the angle decreases toward 350 across the 0° seam.
                var angle = tmpAngle - Shot.getAngleToPlayer();
                if (angle < 0)
                {
                    angle += 360;
                }
                if (angle > 360)
                {
                    angle -= 360;
                }
                // This if has no braces, so it controls the whole if/else below it.
                if(Shot.getLivingTime()>1f&&Shot.getLivingTime()<5f)
                if (angle < 180)
                {
                    Shot.Angle -= homing * GameMaster.dt;
                }
                else
                {
                    Shot.Angle += homing * GameMaster.dt;
                }
                yield return null;
            }
        }
    }

}
