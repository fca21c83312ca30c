/*
 * Respawning group of five shooters. MarbleChecker.AllEmit spawns one familiar per slot 0 to 4 at
 * the boss position, each driven by a twin behavior. A twin glides to its slot's target, then
 * fires paired four-way crosses forever while turning its aim. When a twin's familiar dies,
 * DeadDisposal calls ReEmit with its slot index. MarbleChecker then waits one micro-thread step of
 * 1 and spawns a fresh twin for that same slot. The checker owns the slot layout; each twin only
 * remembers its index and the checker that created it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

 
namespace Meirin_Marble_U
{
    public class twin : FamiliarEnemy.CLikeShotUniqueAct
    {
		//粉
		Vector2 distance;
		/// <summary>
		/// 0 turns the aim by +angle each round and 1 by -angle; any other value leaves the aim
		/// fixed.
		/// </summary>
		int rotate;
        MarbleChecker m_MC;
        /// <summary>
        /// Slot number handed back to MarbleChecker.ReEmit on death, so the replacement gets the
        /// same target and rotation.
        /// </summary>
        int m_index;

        public twin(float Speed, float Angle, float Accel, float AngularVel, Vector2 distance,
                    int rotate, MarbleChecker MC, int index)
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
		//Initialize
		public override void Initialize()
		{
			StartMicroThread(Shoot());
		}

		public IEnumerator Shoot()
		{
            #region DIFC
            float Dif_Speed;         //玉の速さ
            float Dif_Span;         //置く時間
            switch (GameMaster.GameDifficulty)
            {
                case GameMaster.eDifficulty.Easy:
                    Dif_Speed = 2.0f;
                    Dif_Span = 1.5f;
                    break;
                case GameMaster.eDifficulty.Normal:
                    Dif_Speed = 3.0f;
                    Dif_Span = 2.0f / 3.0f;
                    break;
                case GameMaster.eDifficulty.Hard:
                case GameMaster.eDifficulty.Lunatic:
                default :
                    Dif_Speed = 4.0f;
                    Dif_Span = 1.0f / 3.0f;
                    break;
            }
            #endregion
            // Glides to the slot target over 1 with OutSine easing, then waits 1 before the first
            // volley.
            Enemy.Move(Enemy.transform.position, distance, 1f, BaseEnemy.MovingOrder.moveType.OutSine);
			yield return 1f;
			// Accumulated aim in degrees. It is never wrapped back into 0 to 360.
			float i = 0;
            int colList = 0;
            ShotAInfo.Color col = ShotAInfo.Color.RED;
			while (true)
			{
                // Color advances every round; for example, colList 7 gives 7 % 6 = 1, which is
                // AQUA.
                switch (colList % 6)
                {
                    case 0: col = ShotAInfo.Color.GREEN; break;
                    case 1: col = ShotAInfo.Color.AQUA; break;
                    case 2: col = ShotAInfo.Color.ORANGE; break;
                    case 3: col = ShotAInfo.Color.YELLOW; break;
                    case 4: col = ShotAInfo.Color.RED; break;
                    case 5: col = ShotAInfo.Color.PURPLE; break;
                }
                colList++;
               
                // Random step of 5 to 15 degrees, drawn each round but applied only after the
                // wait, so the first volley fires at i = 0.
                float angle = GameMaster.RandomRangef(5, 15);
                // Two four-way crosses 90 degrees apart, the second 4 degrees behind the first,
                // give eight bullets per round in four close pairs. With i = 0 the pairs sit at
                // 0/-4, 90/86, 180/176 and 270/266.
                ShotA[] shot01 = BulletFactory.CreateNWay(BulletFactory.ShotAType.NORMAL_M, col, Enemy.transform.position,
                                                        4, 90f, Dif_Speed, i, 0f, 0f, null,
                                                        ShotA.SDType.ABSOLUTE, false, false, null, null);
                ShotA[] shot02 = BulletFactory.CreateNWay(BulletFactory.ShotAType.NORMAL_M, col, Enemy.transform.position,
                                                        4, 90f, Dif_Speed, i - 4f, 0f, 0f, null,
                                                        ShotA.SDType.ABSOLUTE, false, false, null, null);

                foreach (ShotA s in shot01) s.FireShot(false);

                foreach (ShotA t in shot02) t.FireShot(false);

				yield return Dif_Span;
				if (rotate == 0) i += angle;
				else if (rotate == 1) i -= angle; 
			}
		}

		public override void DeadDisposal()
		{
            // Each death schedules exactly one respawn of this slot through the checker.
            m_MC.ReEmit(m_index);
		}
	}


	/// <summary>
	/// Spawner and respawner for the five slots. It keeps the boss object only to read its position
	/// at each spawn, so respawns appear wherever the boss is at that moment.
	/// </summary>
	public class MarbleChecker : LesserEnemy.CUniqueAction
	{

        GameObject Boss;
        public MarbleChecker(GameObject boss)
		{
            Boss = boss;
		}

		public void AllEmit()
		{
            // Spawns all five slots at once; calling it again adds a second set rather than
            // replacing the first.
            for (int i = 0; i < 5; i++) Shoot(i);
		}

		public void ReEmit(int index)
		{
            // Runs as a micro thread so the delay in Emit does not hold up the caller, which is a
            // dying familiar's DeadDisposal.
            StartMicroThread(Emit(index));

		}

		IEnumerator Emit(int i)
		{
			yield return 1f;
            Shoot(i);
        }

        void Shoot(int index)
        {
            // Slots 0 and 1 use rotate = 0 and slots 2, 3 and 4 use rotate = 1. Targets mirror
            // across x = 0 for slots 0 and 2 and for slots 1 and 3, with slot 4 at (0, 1). An
            // index outside 0 to 4 spawns nothing.
            switch (index)
            {
                case 0:

                    twin marble0 = new twin(0f, 0f, 0f, 0f, new Vector2(3, 1.5f), 0, this, 0);
                    FamiliarEnemy marble0_2 = PoolEnemyFactory.CreateFamiliarEnemy(Boss.transform.position,
                                                                      PoolEnemyFactory.OEType.ENEMY_CIRCLE);
                    // The twin is attached before startEnemy, so the familiar begins with its
                    // behavior already set.
                    marble0_2.SetUniqueAction(marble0);
                    marble0_2.startEnemy();
                    break;

                case 1:

                    twin marble1 = new twin(0f, 0f, 0f, 0f, new Vector2(1, 3.5f), 0, this, 1);
                    FamiliarEnemy marble1_2 = PoolEnemyFactory.CreateFamiliarEnemy(Boss.transform.position,
                                                                      PoolEnemyFactory.OEType.ENEMY_CIRCLE);
                    marble1_2.SetUniqueAction(marble1);
                    marble1_2.startEnemy();
                    break;

                case 2:

                    twin marble2 = new twin(0f, 0f, 0f, 0f, new Vector2(-3, 1.5f), 1, this, 2);
                    FamiliarEnemy marble2_2 = PoolEnemyFactory.CreateFamiliarEnemy(Boss.transform.position,
                                                                      PoolEnemyFactory.OEType.ENEMY_CIRCLE);
                    marble2_2.SetUniqueAction(marble2);
                    marble2_2.startEnemy();
                    break;

                case 3:

                    twin marble3 = new twin(0f, 0f, 0f, 0f, new Vector2(-1, 3.5f), 1, this, 3);
                    FamiliarEnemy marble3_2 = PoolEnemyFactory.CreateFamiliarEnemy(Boss.transform.position,
                                                                      PoolEnemyFactory.OEType.ENEMY_CIRCLE);
                    marble3_2.SetUniqueAction(marble3);
                    marble3_2.startEnemy();
                    break;

                case 4:

                    twin marble4 = new twin(0f, 0f, 0f, 0f, new Vector2(0, 1), 1, this, 4);
                    FamiliarEnemy marble4_2 = PoolEnemyFactory.CreateFamiliarEnemy(Boss.transform.position,
                                                                      PoolEnemyFactory.OEType.ENEMY_CIRCLE);
                    marble4_2.SetUniqueAction(marble4);
                    marble4_2.startEnemy();
                    break;
            }
        }
    }
}
