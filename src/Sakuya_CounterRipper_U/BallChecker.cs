/*
 * Spawns two Ball familiars at the boss position and steers them by rewriting the shared Positions
 * array. The slots at (3.7, 3.5) and (-3.7, 3.5) swap every 2f, so the balls keep crossing the
 * field. A ball's DeadDisposal calls ReEmit with its index, which waits 0.6f and spawns a new Ball
 * for that slot.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_CounterRipper_U
{
    public class BallChecker : LesserEnemy.CUniqueAction
    {
        private GameObject Boss;

        /// <summary>
        /// Ball.Anchor reads this on every tick through each ball's index. SetPosition writes only
        /// indices 0 and 1.
        /// </summary>
        public Vector2[] Positions = new Vector2[4];

        public BallChecker(GameObject boss)
        {
            Boss = boss;
        }

        public override void Start()
        {
            base.Start();
            StartMicroThread(mainThread());
            AllEmit();
        }

        private IEnumerator mainThread()
        {
            while (true)
            {
                SetPosition(0);
                yield return 2f;
                SetPosition(1);
                yield return 2f;
            }
        }

        private void AllEmit()
        {
            for (int i = 0; i < 2; i++)
            {
                Shoot(i);
            }
        }

        public void ReEmit(int index)
        {
            StartMicroThread(Emit(index));
        }

        private IEnumerator Emit(int i)
        {
            yield return 0.6f;
            Shoot(i);
        }

        private void SetPosition(int num)
        {
            switch (num)
            {
                case 0:
                    Positions[0] = new Vector2(3.7f, 3.5f);
                    Positions[1] = new Vector2(-3.7f, 3.5f);
                    break;

                case 1:
                    Positions[0] = new Vector2(-3.7f, 3.5f);
                    Positions[1] = new Vector2(3.7f, 3.5f);
                    break;
            }
        }

        private void Shoot(int index)
        {
            Ball BALL = new Ball(this, index);
            // Each Ball gets its own pooled circle enemy that starts at the boss, then eases from
            // there toward its slot.
            var FE = PoolEnemyFactory.CreateFamiliarEnemy(Boss.transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            FE.SetUniqueAction(BALL);
            FE.startEnemy();
        }
    }
}
