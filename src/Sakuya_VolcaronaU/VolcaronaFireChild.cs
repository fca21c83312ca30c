/*
 * Does nothing until GO, which aims the shot at the player as of that call and sets its speed to
 * 5.
 */
using MadLevelManager;
using UnityEngine;

namespace Sakuya_VolcaronaU
{
    public class VolcaronaFireChild : ShotA.CUniqueAction
    {
        public VolcaronaFireChild()
        {
        }

        public void GO()
        {
            Shot.Angle = Shot.getAngleToPlayer();
            Shot.Speed = 5f;
        }
    }
}
