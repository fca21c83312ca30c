/*
 * A timer familiar. After time has passed, it calls GO(ShotSpeed) on each child in CList whose
 * Shot is still set, then deletes itself. getClist returns the list object itself, so children
 * that its holder adds are released together here, as VolcaronaFire does with the list it is
 * given.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_Lock_U
{
    public class VFChecker : FamiliarEnemy.CLikeShotUniqueAct
    {
        private float time;
        private float ShotSpeed;
        private List<VolcaronaFireChild> CList = new List<VolcaronaFireChild>();
        
        public VFChecker(float time,float Speed)
        {
            this.time = time;
            this.ShotSpeed = Speed;
        }

        public override void Initialize()
        {
            StartMicroThread(check());
        }

        private IEnumerator check()
        {
            yield return time;
            foreach (var shot in CList)
            {
                if (shot!= null && shot.Shot != null)
                {
                    shot.GO(ShotSpeed);
                }
            }
            Enemy.Delete();
        }

        public List<VolcaronaFireChild> getClist()
        {
            return CList;
        }
    }
}
