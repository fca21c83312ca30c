/*
 * Drives one of a pair of familiars that trail a moving slot published by BallChecker while firing
 * rotating rings of blue fire shots. Initialize sets 6000 HP and starts the firing loop. Start
 * adds the Anchor loop, which pulls the enemy toward BC.Positions[index] on every tick.
 * DeadDisposal passes the index back to the checker, which waits 0.6f and then spawns a fresh Ball
 * for the same slot.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_CounterRipper_U
{
    public class Ball : FamiliarEnemy.CLikeShotUniqueAct
    {
        /// <summary>
        /// This object is shared with the sibling ball. Anchor reads its Positions on every tick,
        /// and DeadDisposal passes m_index to its ReEmit so the replacement follows the same slot.
        /// </summary>
        private BallChecker m_BC;
        private int m_index;
        private float angle;

        public Ball(BallChecker BC, int index)
        {
            m_BC = BC;
            m_index = index;
        }

        public override void Initialize()
        {
            Enemy.setMaxHP(6000);
            StartMicroThread(Shoot());
        }

        public override void Start()
        {
            base.Start();
            StartMicroThread(Anchor());
        }

        private IEnumerator Anchor()
        {
            while (true)
            {
                // Moving by dis * dt closes the same fraction of the remaining gap on each tick,
                // so the ball eases in and slows as it nears the slot. When the checker swaps x
                // from 3.7 to -3.7, a dt of 0.02 gives a first step of 7.4 * 0.02 = 0.148.
                var dis = m_BC.Positions[m_index] - Enemy.getPosition();
                Enemy.transform.Translate(dis * GameMaster.dt, Space.World);
                yield return null;
            }
        }

        public IEnumerator Shoot()
        {
            float Dif_Speed;
            float Dif_Span;
            int Dif_WayNum;
            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    Dif_Speed = 2.1f;
                    Dif_Span = 0.5f;
                    Dif_WayNum = 5;
                    break;
                case GameMaster.eDifficulty.Normal:
                    Dif_Speed = 3.2f;
                    Dif_Span = 0.45f;
                    Dif_WayNum = 6;
                    break;
                default:
                    Dif_Speed = 4.0f;
                    Dif_Span = 0.4f;
                    Dif_WayNum = 7;
                    break;
            }

            yield return 1f;
            while (true)
            {
                BulletFactory.CreateNWay01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.BLUE, Enemy.transform.position, Dif_WayNum, 360f/Dif_WayNum,
                                           Dif_Speed, angle);
                // This ring matches the one above in count, spacing, speed and angle, and differs
                // only by DelayTime: 0.1f.
                BulletFactory.CreateNWay01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.BLUE, Enemy.transform.position, Dif_WayNum, 360f/Dif_WayNum,
                                           Dif_Speed, angle, DelayTime: 0.1f);
                // The ring turns by a third of its spacing. On Normal that is 360/6/3 = 20°, so
                // every third volley is back at the first orientation.
                angle += 360f/Dif_WayNum/3f;
                yield return Dif_Span;
            }
        }
        public override void DeadDisposal()
        {
            m_BC.ReEmit(m_index);
        }
    }
}
