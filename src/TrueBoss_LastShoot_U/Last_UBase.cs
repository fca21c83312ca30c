/*
 * Five endless familiar-enemy patterns share Last_UBase, each started as a micro thread from Start
 * after an opening yield. Difficulty sets their counts, speeds and intervals. The patterns are
 * alternating triple rings, random slashing bullets with trails, four-ring bursts, the
 * rice-and-edge burst repeated, and alternating staggered rings. NAN adds nothing to the base.
 */
using System.Collections;
using UnityEngine;

namespace TrueBoss_LastShoot_U
{
    public class Last_UBase : FamiliarEnemy.CLikeShotUniqueAct
    {
        public Last_UBase()
		{

		}

        /// <summary>
        /// A no-op hook; none of the shooters here override it.
        /// </summary>
        public virtual void FullPower()
        {
        }
    }

    public class GrossShooter : Last_UBase
    {
        public override void Start()
        {
            base.Start();
            StartMicroThread(GrossShoot());
        }

        private IEnumerator GrossShoot()
        {
		    int Dif_WayNum;
		    float Dif_Span;
		    float Dif_Speed ;

		    switch (GameMaster.GameDifficulty)
		    {
		    case GameMaster.eDifficulty.Easy:
			    Dif_WayNum = 5;
                Dif_Span = 1.6f;
			    Dif_Speed = 3.4f;
			    break;
		    case GameMaster.eDifficulty.Normal:
                Dif_Speed = 4.2f;
                Dif_Span = 1.2f;
			    Dif_WayNum = 7;
			    break;
		    default:
                Dif_Speed = 5f;
                Dif_WayNum = 10;
                Dif_Span = 0.8f;
			    break;
		    }
            yield return 1f;
            float angle = 0f;
            for (int i = 0; ; ++i )
            {
                ShotAInfo.Color col;
                // Even rounds are red and unrotated; odd rounds are green and rotated by half a
                // ring gap. On Normal (7 ways) that is 360/7/2 ≈ 25.7°, so green bullets fill the
                // gaps left by red ones.
                if (i % 2 == 0)
                {
                    col = ShotAInfo.Color.RED;
                    angle = 0f;
                }
                else
                {
                    col = ShotAInfo.Color.GREEN;
                    angle = 360f / Dif_WayNum / 2f;
                }
                float Span = 4f;
                // 2 × 4 / 2 = 4, so the three rings sit at −4, 0 and +4 from angle.
                float Angle = angle-(2 * Span / 2f);
                // Three rings spaced by Span form each round, followed by a Dif_Span pause.
                for (int j = 0; j < 3; ++j)
                {


                    BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M, col,
                                        Enemy.getPosition(),
                                        Dif_WayNum,
                                        360f / (Dif_WayNum),
                                        Dif_Speed,
                                        Angle,0.8f,0f,null,
                                        global::ShotA.SDType.PLAYER,true,true);
                    Angle += Span;


                }
                yield return Dif_Span;
            }
        }
    }

    public class SlashShooter : Last_UBase
    {
        public override void Start()
        {
            base.Start();
            StartMicroThread(SlashShoot());
        }

        private IEnumerator SlashShoot()
        {

		    float Dif_Span;
		    float Dif_Accel;
		    float Dif_Speed ;

		    switch (GameMaster.GameDifficulty)
		    {
		    case GameMaster.eDifficulty.Easy:
			    // Intervals of about 0.0667, 0.05 and 0.0333 fire roughly 15, 20 and 30 bullets
			    // per unit of time.
			    Dif_Span = 200f / 3f / 1000f;
                Dif_Accel = 2f;
                Dif_Speed = 1f;
			    break;
		    case GameMaster.eDifficulty.Normal:
                Dif_Span = 50f / 1000f;
                Dif_Accel = 2.5f;
                Dif_Speed = 1.5f;

			    break;
		    default:
                Dif_Span = 200f / 6f / 1000f;
                Dif_Accel = 3f;
                Dif_Speed = 2f;
			    break;
		    }
            yield return 1.6f;
            while (true)
            {
                ShotA ShA = BulletFactory.CreateShotA(Enemy.getPosition(),
                                            BulletFactory.ShotAType.EDGE_BLACK,
                                            ShotAInfo.Color.RED);
                // Each bullet gets a fresh random angle from 0 to 360 and then a green trail
                // before it is fired.
                ShA.SetFirstShotData(setSpeed: Dif_Speed, setAngle: GameMaster.RandomRangef(0, 360), setAceleration: Dif_Accel,
                    ShotDirectionType:ShotA.SDType.PLAYER,bCreateEffectEnabled:true,bMoveCreateEffecting:true);
                ShA.AddTrail(Color.green);
                ShA.FireShot();
                yield return Dif_Span;
            }
        }
    }


    public class GrandShooter : Last_UBase
    {
        public override void Start()
        {
            base.Start();
            StartMicroThread(GrandShoot());
        }

        private IEnumerator GrandShoot()
        {
		    float Dif_MaxSpeed;
		    int Dif_WayNum ;
		    float Dif_Span ;


		    switch (GameMaster.GameDifficulty)
		    {
		    case GameMaster.eDifficulty.Easy:
			    Dif_MaxSpeed = 4f;
			    Dif_WayNum = 10;
			    Dif_Span = 3900f / 1000f;
			    break;
		    case GameMaster.eDifficulty.Normal:
			    Dif_MaxSpeed = 5f;
			    Dif_WayNum = 14;
			    Dif_Span = 3100f / 1000f;
			    break;
		    default:
			    Dif_MaxSpeed = 6f;
			    Dif_WayNum = 18;
			    Dif_Span = 2300f / 1000f;
			    break;
		    }


            yield return 1.5f;
            // This starting colour is always overwritten by the switch before the first ring.
            ShotAInfo.Color col = ShotAInfo.Color.RED;


            while (true)
            {
                for (int i = 0; i < 4; ++i)
                {
                    // Even i gives green and odd i gives red, so the four rings alternate green,
                    // red, green, red.
                    switch (i)
                    {
                        case 0: col = ShotAInfo.Color.GREEN;
                            break;
                        case 1: col = ShotAInfo.Color.RED;
                            break;
                        case 2: col = ShotAInfo.Color.GREEN;
                            break;
                        case 3: col = ShotAInfo.Color.RED;
                            break;

                    }
                    ShotA[] ShAry = BulletFactory.CreateNWay(BulletFactory.ShotAType.NORMAL_M, col,
                                                 Enemy.getPosition(),
                                                 Dif_WayNum,
                                                 360f / (Dif_WayNum),
                                                 1f,
                                                 0,
                                                10,
                                                0f,
                                                 Dif_MaxSpeed, ShotA.SDType.PLAYER, true, true, 0.4f, true);
                    foreach (ShotA e in ShAry)
                    {
                        e.FireShot();
                    }
                    
                    yield return 0.05f;
                }
                // One cycle spans four 0.05 yields plus Dif_Span. On Normal that is 0.2 + 3.1 =
                // 3.3.
                yield return Dif_Span;
            }
        }
    }


    public class SpeedShooter : Last_UBase
    {
        public override void Start()
        {
            base.Start();
            StartMicroThread(SpeedShoot());
        }

        private IEnumerator SpeedShoot()
        {

		    float Dif_Speed;
		    float Dif_Speed2;
		    int Dif_WayNum;
		    int Dif_WayNum2;
		    float Dif_Span;


		    switch (GameMaster.GameDifficulty)
		    {
		    case GameMaster.eDifficulty.Easy:
			    Dif_Speed = 3f;
			    Dif_Speed2 = 4.5f;
			    Dif_WayNum = 12;
			    Dif_WayNum2 = 5;
			    Dif_Span = 1f;
			    break;
		    case GameMaster.eDifficulty.Normal:
                Dif_Speed = 3.5f;
			    Dif_Speed2 = 5f;
			    Dif_WayNum = 14;
			    Dif_WayNum2 = 7;
			    Dif_Span = 1f;
			    break;
		    default:
			    Dif_Speed = 4f;
			    Dif_Speed2 = 6f;
			    Dif_WayNum = 18;
			    Dif_WayNum2 = 9;
			    Dif_Span = 1f;
			    break;
		    }

            yield return 0.8f;
            while (true)
            {
                // Repeats the At2FrandleSplasher burst every Dif_Span, which is 1 on every
                // difficulty, with a green rice ring and red edge rings.
                float angle = GameMaster.RandomRangef(0, 360);
                ShotA[] Ways = BulletFactory.CreateNWay(BulletFactory.ShotAType.RICE_BLACK,
                    ShotAInfo.Color.GREEN,
                    Enemy.getPosition(),
                    Dif_WayNum,
                    360f / Dif_WayNum,
                    12f,
                    angle ,
                    -30f,
                    0f,
                    Dif_Speed, ShotA.SDType.ABSOLUTE, true, false);
                foreach (ShotA e in Ways)
                {
                    e.FireShot();
                }
                for (int i = 0; i < 4; ++i)
                {
                    BulletFactory.CreateNWay01(BulletFactory.ShotAType.EDGE_BLACK, ShotAInfo.Color.RED,
                                                Enemy.getPosition(),
                                                Dif_WayNum2,
                                                360f / Dif_WayNum2,
                                                12f,
                                                0f,
                                                -30f,
                                                0f,
                                                Dif_Speed2, ShotA.SDType.PLAYER, true, false,
                                                0.05f*i, null, true);
                }
                yield return Dif_Span;
            }
        }

    }


    public class BeatShooter : Last_UBase
    {
        public override void Start()
        {
            base.Start();
            StartMicroThread(BeatShoot());
        }
        private IEnumerator BeatShoot()
        {
		    int Dif_WayNum;
		    float Dif_Span;
		    float Dif_Speed ;

		    switch (GameMaster.GameDifficulty)
		    {
		    case GameMaster.eDifficulty.Easy:
			    Dif_WayNum = 4;
			    Dif_Span = 2f;
			    Dif_Speed = 3f;
			    break;
		    case GameMaster.eDifficulty.Normal:
                Dif_WayNum = 7;
                Dif_Span = 1.5f;
			    Dif_Speed = 4.2f;
			    break;
		    default:
                Dif_WayNum = 10;
                Dif_Span = 1f;
			    Dif_Speed = 5.5f;
			    break;
		    }
            yield return 1f;
            float angle = 0f;
            for (int i = 0; ; ++i)
            {
                ShotAInfo.Color col;
                // Even rounds are red and unrotated; odd rounds are green and rotated by half a
                // ring gap, so each colour fills the other's gaps.
                if (i % 2 == 0)
                {
                    col = ShotAInfo.Color.RED;
                    angle = 0f;
                }
                else
                {
                    col = ShotAInfo.Color.GREEN;
                    angle = 360f / Dif_WayNum / 2f;
                }
                float Span = 3f;
                // The start offset is -3 and four rings follow 3° apart, so the rings sit at -3,
                // 0, +3 and +6 from angle. Their delays grow by 0.05 per ring.
                float Angle = angle - (2 * Span / 2f);
                for (int j = 0; j < 4; ++j)
                {


                    BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M, col,
                                        Enemy.getPosition(),
                                        Dif_WayNum,
                                        360f / (Dif_WayNum),
                                        Dif_Speed,
                                        Angle, 1f, 0f, null,
                                        global::ShotA.SDType.PLAYER,true,true,0.05f*j,null,true);
                    Angle += Span;


                }
                yield return Dif_Span;
            }
        }
    }

    /// <summary>
    /// Adds nothing to Last_UBase.
    /// </summary>
    public class NAN : Last_UBase
    {

    }

}
