/*
 * A familiar with 1800 HP that moves with the Speed and Angle it is built with. 0.1f after Start
 * it drops five red kunai at its position, 0.1f apart. Each kunai starts at speed 0 with a
 * VolcaronaFireChild attached and registered in the shared CList, so a VFChecker holding the same
 * list can release them all at once.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_Lock_U
{
    public class VolcaronaFire : FamiliarEnemy.CLikeShotUniqueAct
    {
        private List<VolcaronaFireChild> CList;

        public VolcaronaFire(float Speed, float Angle, List<VolcaronaFireChild> pCList)
        {
            CList = pCList;
            this.Speed = Speed;
            this.Angle = Angle;
        }

        public override void Initialize()
        {
            Enemy.setMaxHP(1800);
        }

        public override void Start()
        {
            base.Start();
            StartMicroThread(Buzz());
        }

        private IEnumerator Buzz()
        {
            yield return 0.1f;
            // The loop counts from 6 down to 2, which gives five kunai. The index is not used
            // otherwise.
            for (int i = 6; i > 1; i--)
            {
                var shot = BulletFactory.CreateShotA(Enemy.getPosition(), BulletFactory.ShotAType.KUNAI,
                                                     ShotAInfo.Color.RED);
                shot.SetFirstShotData(0f, 0f, 0f, 0f, null, ShotA.SDType.PLAYER, true, true);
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
