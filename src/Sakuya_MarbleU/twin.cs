/*
 * A familiar that slides to its assigned point and then spins a double cross of red shots.
 * Initialize starts the Delete loop. That loop orders a 1.0f OutSine move to distance and waits
 * out the move. Then, every 0.3f, it fires two 4-way crosses and turns them by a random step.
 * DeadDisposal reports m_index to the MarbleChecker, so the same twin is rebuilt.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_MarbleU
{
    public class twin : FamiliarEnemy.CLikeShotUniqueAct
    {
        private Vector2 distance;
        /// <summary>
        /// A value of 0 turns the crosses one way and 1 turns them the other; any other value
        /// leaves them fixed.
        /// </summary>
        private int rotate;
        private MarbleChecker m_MC;
        private int m_index;

        public twin(float Speed, float Angle, float Accel, float AngularVel, Vector2 distance,int rotate,MarbleChecker MC, int index)
        {
            this.Angle = Angle;
            this.Speed = Speed;
            Aceleration = Accel;
            AngularVelocity = AngularVel;
            this.distance = distance;
            this.rotate = rotate;
            m_MC = MC;
            m_index = index;
        }

        public override void Initialize()
        {
            StartMicroThread(Delete());
        }

        public IEnumerator Delete()
        {
            Enemy.Move(Enemy.transform.position,distance,1.0f,BaseEnemy.MovingOrder.moveType.OutSine);
            yield return 1f;
            float i = 0;
            while (true)
            {
                // A new step between 5 and 15 degrees is drawn for each volley.
                var angle = UnityEngine.Random.Range(5f, 15f);
                var shot01 = BulletFactory.CreateNWay(BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.RED,
                                                     Enemy.transform.position,4,90f,4f,i);
                // The second cross trails the first by 4°, so each arm is a pair of shots 4°
                // apart.
                var shot02 =
                    BulletFactory.CreateNWay(
                                             BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.RED,
                                             Enemy.transform.position,
                                             4,
                                             90f, 4f, i - 4f);
                // The shots from CreateNWay are launched here, one by one, with FireShot.
                foreach (ShotA s in shot01)
                {
                    s.FireShot();
                }
                foreach (ShotA t in shot02)
                {
                    t.FireShot();
                }
                yield return 0.3f;
                if (rotate == 0)
                {
                    // With rotate 0 and a step of 10, the next volley fires its crosses at i + 10
                    // and i + 6.
                    i += angle;
                }
                else if (rotate == 1)
                {
                    i -= angle;
                }
            }
        }

        public override void DeadDisposal()
        {
            m_MC.ReEmit(m_index);
        }
    }
}
