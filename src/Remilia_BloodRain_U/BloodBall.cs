/*
 * Keeps two blood-ball familiars alive on either side of the boss and makes each spray
 * accelerating red shots in random directions. BallChecker spawns one ball per slot index at the
 * boss position, and each BloodBall travels out toward the point it was given and fires until it
 * dies. On death, DeadDisposal hands the ball's index back to the checker, which spawns a
 * replacement for that same slot after a 1.5f wait. The left and right slots therefore refill
 * independently of each other.
 */
using UnityEngine;
using System.Collections;

namespace Remilia_BloodRain_U
{
    /// <summary>
    /// 血の玉
    /// </summary>
    public class BloodBall : FamiliarEnemy.CLikeShotUniqueAct
    {
        /// <summary>
        /// Owning checker and slot index; the index is handed back on death so that only this slot
        /// is refilled.
        /// </summary>
        private BallChecker m_BC;
        private int m_index;

        private Vector2 targetPosition;

        private float angle = 0f;

        // コンストラクタ
        public BloodBall(BallChecker BC, int index,Vector2 position)
        {
            m_BC = BC;
            m_index = index;
            targetPosition = position;
        }

        //初期化
        public override void Initialize()
        {
            this.Enemy.setMaxHP(5000);
        }

        //実行
        public override void Start()
        {
            base.Start();

            Vector2 nowPos = this.Enemy.getPosition();

            // Splits the trip into a vertical leg (keep x, go to the target's y) and a horizontal
            // leg (keep y, go to the target's x), both measured from the spawn point; for the
            // right slot (4,0) spawned at a boss at (0,2), the legs end at (0,0) and (4,2).
            Vector2 target1 = new Vector2(nowPos.x, targetPosition.y);
            Vector2 target2 = new Vector2(targetPosition.x, nowPos.y);

            // Two Move orders share the argument 2 but use different easing types, one for each
            // leg.
            Enemy.Move(nowPos, target1, 2, BaseEnemy.MovingOrder.moveType.OutSine);
            Enemy.Move(nowPos, target2, 2, BaseEnemy.MovingOrder.moveType.InOutCubic);

            StartMicroThread(Shoot());
        }


        public IEnumerator Shoot()
        {
            float Dif_Accel;
            float Dif_Span;
            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    Dif_Accel = 1f;
                    Dif_Span = 0.17f;
                    break;
                case GameMaster.eDifficulty.Normal:
                    Dif_Accel = 1.5f;
                    Dif_Span = 0.1f;
                    break;
                default:
                    Dif_Accel = 1.8f;
                    Dif_Span = 0.05f;
                    break;
            }
            // Wait of 2f before the first shot.
            yield return 2f;
            while (true)
            {
                // Each shot gets a zero first speed argument, a random angle between 0 and 360 and
                // Dif_Accel; one shot leaves every 0.17f on Easy and every 0.05f on Hard.
                BulletFactory.CreateShot01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED, (Vector2)this.Enemy.transform.position, 0, GameMaster.RandomRangef(0,360), Dif_Accel, 0, null, ShotA.SDType.ABSOLUTE, false, false, null, false);
                
                yield return Dif_Span;
            }
        }

        //消える前処理
        public override void DeadDisposal()
        {
            // Queues a delayed respawn of this slot instead of spawning a new ball directly.
            m_BC.ReEmit(m_index);
        }

    }

    public class BallChecker : LesserEnemy.CUniqueAction
    {
        private GameObject Boss;
        
        public BallChecker(GameObject boss)
        {
            this.Boss = boss;
        }

        public override void Start()
        {
            base.Start();

            AllEmit();
        }

        private void AllEmit()
        {
            // Spawns slot 0 (left) and slot 1 (right) once; every later spawn goes through ReEmit.
            for(int i = 0;i <2;i++)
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
            // A 1.5f gap separates a ball's death from its replacement.
            yield return 1.5f;

            Shoot(i);
        }

        private void Shoot(int index)
        {
            Vector2 ipos = Vector2.zero;
            // Any index other than 0 or 1 keeps Vector2.zero as its target.
            switch(index)
            {
                case 0:
                    ipos = new Vector2(-4, 0);
                    break;
                case 1:
                    ipos = new Vector2(4, 0);
                    break;
            }

            BloodBall BB = new BloodBall(this, index,ipos);

            // Every ball starts at the boss's current position and moves out to its slot from
            // there.
            FamiliarEnemy fe = PoolEnemyFactory.CreateFamiliarEnemy(Boss.transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            fe.SetUniqueAction(BB);
            fe.startEnemy();
        }
    }
}
