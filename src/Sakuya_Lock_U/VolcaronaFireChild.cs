/*
 * Keeps a resting kunai pointed at the player, plus a fixed random offset of -10° to 10° picked
 * once per shot, until GO sets the launch speed.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_Lock_U
{
    public class VolcaronaFireChild : ShotA.CUniqueAction
    {
        private bool IsGone;
        public VolcaronaFireChild()
        {
        }

        public override void Initialize()
        {
            StartMicroThread(LookToPlayer());
        }

        private IEnumerator LookToPlayer()
        {
            var angle = GameMaster.RandomRangef(-10f,10f);
            while (!IsGone)
            {
                Shot.Angle = Tools.GetAngle(Shot.getPosition(), STGManager.PlayerPosition)+angle;
                yield return null;
            }
        }

        public void GO(float Speed)
        {
            // Setting IsGone ends the aiming loop, so the shot flies straight on its last heading
            // instead of turning after the player.
            IsGone = true;
            Shot.Speed = Speed;
        }
    }
}
