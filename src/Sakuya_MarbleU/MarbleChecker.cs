/*
 * Spawns and respawns four twin familiars from the boss position. Nothing in this class calls
 * AllEmit, and it adds no Start logic, so the twins appear only when AllEmit is called. Each
 * twin's DeadDisposal calls ReEmit with its index, and Emit waits 1f before recreating that same
 * twin. The index fixes each twin's target and spin. Indices 0 and 1 get (3, 1.5) and (1, 3.5)
 * with rotate 0. Indices 2 and 3 get the mirrored (-3, 1.5) and (-1, 3.5) with rotate 1.
 */
using System.Collections;
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;

namespace Sakuya_MarbleU
{
    public class MarbleChecker : LesserEnemy.CUniqueAction
    {
        private GameObject Boss;
        public MarbleChecker(GameObject boss)
        {
            Boss = boss;
        }

        public void AllEmit()
        {
            for (int i = 0; i < 4; i++)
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
            yield return 1f;
            Shoot(i);
        }

        private void Shoot(int index)
        {
            // An index outside 0 to 3 matches no case and spawns nothing. The four zero arguments
            // give each twin no speed, angle, acceleration or angular velocity of its own, so its
            // motion comes only from the Move order in twin.
            switch (index)
            {
                case 0:
                    twin UD1 = new twin(0f, 0f, 0f, 0f, new Vector2(3f, 1.5f),0,this,0);
                    var FE1 = PoolEnemyFactory.CreateFamiliarEnemy(Boss.transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
                    FE1.SetUniqueAction(UD1);
                    FE1.startEnemy();
                    break;

                case 1:
                    twin UD2 = new twin(0f, 0f, 0f, 0f, new Vector2(1f, 3.5f), 0,this, 1);
                    var FE2 = PoolEnemyFactory.CreateFamiliarEnemy(Boss.transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
                    FE2.SetUniqueAction(UD2);
                    FE2.startEnemy();
                    break;

                case 2:
                    twin UD3 = new twin(0f, 0f, 0f, 0f, new Vector2(-3f, 1.5f), 1, this,2);
                    var FE3 = PoolEnemyFactory.CreateFamiliarEnemy(Boss.transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
                    FE3.SetUniqueAction(UD3);
                    FE3.startEnemy();
                    break;

                case 3:
                    twin UD4 = new twin(0f, 0f, 0f, 0f, new Vector2(-1f, 3.5f), 1, this, 3);
                    var FE4 = PoolEnemyFactory.CreateFamiliarEnemy(Boss.transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
                    FE4.SetUniqueAction(UD4);
                    FE4.startEnemy();
                    break;
            }
        }
    }
}
