/*
 * A shot action that, 0.1f after Initialize, leaves a trail of red kunai at its shot's position,
 * one every 0.1f. Each kunai starts at rest with a VolcaronaFireChild attached and added to the
 * shared CList, so whoever holds the list can launch the whole trail through GO.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_VolcaronaU
{
    public class VolcaronaFire : ShotA.CUniqueAction
    {
        private List<VolcaronaFireChild> CList;
        public VolcaronaFire(List<VolcaronaFireChild> pCList)
        {
            CList = pCList;
        }

        public override void Initialize()
        {
            StartMicroThread(Buzz());
        }

        private IEnumerator Buzz()
        {
            yield return 0.1f;
            // The loop counts from 15 down to 2, which gives fourteen kunai over about 1.4.
            for (int i = 15; i > 1; i--)
            {
                var shot = BulletFactory.CreateShotA(Shot.getPosition(), BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED);
                shot.SetFirstShotData(0f, 0f, 0f, 0f, 10f, ShotA.SDType.PLAYER, true, true);
                VolcaronaFireChild VFC = new VolcaronaFireChild();
                shot.SetUniqueAction(VFC);
                CList.Add(VFC);
                shot.FireShot();
                yield return 0.1f;
            }
            yield return 0.1f;
        }
    }
}
