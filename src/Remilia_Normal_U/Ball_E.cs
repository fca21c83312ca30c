/*
 * Keeps four blue-ball familiars orbiting slots near the boss while each fires a four-way cross of
 * shots that turns over time. BallChecker holds a shared Positions array that switches between two
 * layouts every 3f. Each Ball steers toward its own entry on every step. When a ball dies, its
 * DeadDisposal passes its index back, and the checker creates a fresh ball for that index at the
 * boss position after 0.6f. Ball index parity decides which way each cross turns.
 */
using UnityEngine;
using System.Collections;

namespace Remilia_Normal_U
{
    /// <summary>
    /// 通常な玉
    /// </summary>
    public class Ball : FamiliarEnemy.CLikeShotUniqueAct
    {
        /// <summary>
        /// Checker whose Positions entry at m_index this ball steers toward, and which refills the
        /// slot on death.
        /// </summary>
        private BallChecker m_BC;
        private int m_index;

        /// <summary>
        /// Current base angle of the cross; it starts at 0 and accumulates without wrapping.
        /// </summary>
        private float angle;

        // コンストラクタ
        public Ball(BallChecker BC,int index)
        {
            m_BC = BC;
            m_index = index;
        }

        //初期化
        public override void Initialize()
        {
            this.Enemy.setMaxHP(5000);
            StartMicroThread(Shoot());
        }

        //実行
        public override void Start()
        {
            base.Start();
            StartMicroThread(Anchor());
        }

        private IEnumerator Anchor()
        {
            while(true)
            {
                // Reads the shared slot every step, so a layout change redirects the ball at once.
                Vector2 dis = m_BC.Positions[m_index] - Enemy.getPosition();
                // Each step covers the gap times GameMaster.dt times 2, so the approach slows near
                // the slot; a gap of (0,2) with dt 0.02 moves the ball by (0,0.08).
                this.Enemy.transform.Translate(dis * GameMaster.dt * 2, Space.World);

                yield return null;
            }
        }


        public IEnumerator Shoot()
        {
            float Dif_Speed;
            float Dif_Span;
            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    Dif_Speed = 3;
                    Dif_Span = 0.3333333f;
                    break;
                case GameMaster.eDifficulty.Normal:
                    Dif_Speed = 3.5f;
                    Dif_Span = 0.2f;
                    break;
                default:
                    Dif_Speed = 4f;
                    Dif_Span = 0.14f;
                    break;
            }
            // A 1f wait comes before the first volley.
            yield return 1f;
            while (true)
            {
                // Bullet speed follows Dif_Speed, which depends on difficulty.
                BulletFactory.CreateShot01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.BLUE, (Vector2)this.Enemy.transform.position, Dif_Speed, angle,0,0,null, ShotA.SDType.ABSOLUTE,false,false,null,false);
                // The other three arms sit at +90, +180 and +270 degrees from angle.
                BulletFactory.CreateShot01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.BLUE, (Vector2)this.Enemy.transform.position, Dif_Speed, angle + 90,0,0,null, ShotA.SDType.ABSOLUTE, false, false, null, false);
                BulletFactory.CreateShot01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.BLUE, (Vector2)this.Enemy.transform.position, Dif_Speed, angle + 180,0,0,null, ShotA.SDType.ABSOLUTE, false, false, null, false);
                BulletFactory.CreateShot01(BulletFactory.ShotAType.FIRE, ShotAInfo.Color.BLUE, (Vector2)this.Enemy.transform.position, Dif_Speed, angle + 270,0,0,null, ShotA.SDType.ABSOLUTE, false, false, null, false);

                yield return Dif_Span;

                // Even slots turn the cross forward and odd slots turn it back by Dif_Span*60
                // degrees per volley: 20 degrees on Easy, 12 on Normal and 8.4 on Hard.
                if (m_index % 2 == 0)
                {
                    angle += Dif_Span*60;
                }
                else
                {
                    angle -= Dif_Span * 60;
                }
            }
        }

        //消える前処理
        public override void DeadDisposal()
        {
            // Asks the checker to respawn this slot after its delay instead of leaving it empty.
            m_BC.ReEmit(m_index);
        }


    }

    public class BallChecker : LesserEnemy.CUniqueAction
    {
        private GameObject Boss;
        /// <summary>
        /// Per-index targets shared with every Ball; they stay (0,0) until the first SetPosition
        /// call.
        /// </summary>
        public Vector2[] Positions = new Vector2[4];

        public BallChecker(GameObject boss)
        {
            this.Boss = boss;
        }

        public override void Start()
        {
            base.Start();

            StartMicroThread(mainThread());
            AllEmit();
        }

        /// <summary>
        /// Switches the formation every 3f, starting with layout 0.
        /// </summary>
        private IEnumerator mainThread()
        {
            while(true)
            {
                SetPosition(0);

                yield return 3f;

                SetPosition(1);

                yield return 3f;
            }
        }


        private void AllEmit()
        {
            // One ball per Positions entry; the count of 4 must stay in step with the array
            // length.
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
            // A 0.6f pause comes before a fallen ball's slot is filled again.
            yield return 0.6f;

            Shoot(i);
        }

        private void SetPosition(int num)
        {
            // An unknown num leaves all four positions as they were.
            switch (num)
            {
                case 0:
                    Positions[0] = new Vector2(2.5f, 3);
                    Positions[1] = new Vector2(-2.5f, 3);
                    Positions[2] = new Vector2(1.2f, 1);
                    Positions[3] = new Vector2(-1.2f, 1);
                    break;
                case 1:
                    // Each slot flips the sign of its x between layouts; for example, slot 2 goes
                    // from (1.2,1) to (-2.8,2), so the balls cross over on every switch.
                    Positions[0] = new Vector2(-0.7f, 0.5f);
                    Positions[1] = new Vector2(2.8f, 2);
                    Positions[2] = new Vector2(-2.8f, 2);
                    Positions[3] = new Vector2(0.7f, 0.5f);
                    break;
            }
        }

        private void Shoot( int index)
        {
            Ball B = new Ball(this, index);

            // Each new ball spawns at the boss and is drawn to its slot by Anchor.
            FamiliarEnemy fe = PoolEnemyFactory.CreateFamiliarEnemy(Boss.transform.position, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
            fe.SetUniqueAction(B);
            fe.startEnemy();
        }

    }
}
