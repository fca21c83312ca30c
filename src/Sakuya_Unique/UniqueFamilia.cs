/*
 * A familiar action that only sets its speed and angle and adds no behavior.
 */
using MadLevelManager;
using UnityEngine;

namespace Sakuya_Unique
{
    public class UniqueFamilia : FamiliarEnemy.CLikeShotUniqueAct
    {
        public UniqueFamilia(float Speed, float Angle)
        {
            this.Angle = Angle;
            this.Speed = Speed;
        }
    }
}
