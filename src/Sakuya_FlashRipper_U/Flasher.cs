/*
 * Turns a registered shot into three red knives on command. FlashParent collects Flashers through
 * setFlasher. On FlashOrder it runs Flash on each Flasher whose Shot is still set, then clears the
 * list, so each registration fires at most once. Flash places three knives 2 to 3 units behind the
 * shot along its line to the player and up to 1 unit to the side. It launches them at the shot's
 * speed along the original shot's angle to the player, then removes the original shot.
 */
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_FlashRipper_U
{
    public class Flasher : ShotA.CUniqueAction
    {
        public Flasher()
        {
        }

        public void Flash()
        {
            Vector2 Normalvecx = Tools.GetUnitVector(Shot.getAngleToPlayer());
            Vector2 Normalvecy = Tools.GetUnitVector(Shot.getAngleToPlayer() + 90);
            for (int f = 0; f < 3; f++)
            {
                Vector2 pos = Shot.getPosition() + Normalvecx * GameMaster.RandomRangef(-3f, -2f) +
                              Normalvecy * GameMaster.RandomRangef(-1f, 1f);

                var SA = BulletFactory.CreateShotA(pos, BulletFactory.ShotAType.KNIFE, ShotAInfo.Color.RED);
                SA.DeleteOverField = 1.5f;
                SA.SetFirstShotData(Shot.Speed, Shot.getAngleToPlayer(), 0.0f, 0.0f);
                SA.FireShot();
            }

            Shot.Delete(false);
        }
    }

    public class FlashParent
    {
        private List<Flasher> FLlist = new List<Flasher>();

        public void setFlasher(Flasher ins)
        {
            FLlist.Add(ins);
        }

        public void FlashOrder()
        {
            foreach (var fl in FLlist)
            {
                if (fl != null && fl.Shot != null)
                {
                    fl.Flash();
                }
            }

            FLlist.Clear();
        }
    }
}
