/*
 * Two bullet patterns, each set by the current difficulty. At2FrandleSplasher drives a familiar
 * enemy that makes a single burst and then deletes the enemy. The burst is one ring of orange rice
 * bullets at a random rotation, followed by four red arrow rings with staggered delays.
 * At2RemiBullet is attached to a bullet. After a 0.2 yield it fires several tightly packed fire
 * rings from the bullet's position, centred on the player direction or half a ring gap off it.
 */
using System.Collections;
using UnityEngine;

namespace TrueBoss_Case1_U
{
	public class At2FrandleSplasher : FamiliarEnemy.CLikeShotUniqueAct {
	    public override void Initialize()
	    {
	        // The enemy gets 3000 HP before Start begins the shooting routine.
	        Enemy.setMaxHP(3000);
	    }
	    
	    public override void Start()
	    {
	        StartMicroThread(Shoot());
	    }

	    public IEnumerator Shoot()
	    {
		    float Dif_Speed;
		    float Dif_Speed2;
		    int Dif_WayNum;
		    int Dif_WayNum2;

		    switch(GameMaster.GameDifficulty)
		    {
		    case GameMaster.eDifficulty.Easy:
			    Dif_Speed = 2.5f;
			    Dif_Speed2 = 3.5f;

			    Dif_WayNum = 12;
			    Dif_WayNum2 = 9;
			    break;
		    case GameMaster.eDifficulty.Normal:
			    Dif_Speed = 3f;
			    Dif_Speed2 = 4.3f;

			    Dif_WayNum = 16;
			    Dif_WayNum2 = 11;
			    break;
		    default:
			    Dif_Speed = 3.5f;
			    Dif_Speed2 = 5.4f;

			    Dif_WayNum = 20;
			    Dif_WayNum2 = 13;
			    break;
		    }

		    yield return 0.5f;
	        
	        float angle = GameMaster.RandomRangef(0,360);
	        // A gap of 360/N spreads the N bullets evenly around the circle; for example, Normal's
	        // 16 gives 22.5°. The random start angle makes each burst land differently.
	        ShotA[] Ways = BulletFactory.CreateNWay(BulletFactory.ShotAType.RICE_BLACK, 
		                             ShotAInfo.Color.ORANGE,
		                             Enemy.getPosition(),
		                             Dif_WayNum,
		                             360f / Dif_WayNum,
		                            12f,
		                             angle,
		                             -30f,
		                             0f,
		                            Dif_Speed, ShotA.SDType.ABSOLUTE, true, false);
	        // CreateNWay's bullets are launched here one by one with FireShot.
	        foreach (ShotA e in Ways)
            {
	            e.FireShot();
            }
	        // Four copies of the arrow ring with delays of 0, 0.05, 0.10 and 0.15, giving a quick
	        // stream of four rings.
	        for(int i=0;i<4;i++)
	        {
	            BulletFactory.CreateNWay01(BulletFactory.ShotAType.ARROW,ShotAInfo.Color.RED,
		                                    Enemy.getPosition(),
		                                    Dif_WayNum2,
		                                    360f/ Dif_WayNum2,
		                                    12f,
		                                    0f,
		                                    -30f,
		                                    0f,
		                                    Dif_Speed2,ShotA.SDType.PLAYER,true,false,
		                                    0.05f*i, null, true);
	        }
	        // The enemy is deleted in the same step that queues the delayed rings, so each
	        // splasher fires exactly one burst.
	        Enemy.Delete();
	    }
	}

	public class At2RemiBullet : ShotA.CUniqueAction
	{
	    /// <summary>
	    /// When true, one bullet of each ring points straight at the player. When false, the player
	    /// sits between two bullets.
	    /// </summary>
	    private bool EvenBullet;
	    public At2RemiBullet(bool IsEven)
	    {
	        EvenBullet = IsEven;
	    }

	    public override void Initialize()
	    {
	        StartMicroThread(Check());
	    }


	    private IEnumerator Check()
	    {
	        yield return 0.2f;

	        ShootWays();

	        yield break;
	    }

	    private void ShootWays()
	    {
		    float Dif_Speed;
		    int Dif_WayNum ;
		    int Dif_WaysInWay ;

		    switch (GameMaster.GameDifficulty)
		    {
		    case GameMaster.eDifficulty.Easy:
			    Dif_Speed = 3f;
			    Dif_WayNum = 5;
			    Dif_WaysInWay = 2;
			    break;
		    case GameMaster.eDifficulty.Normal:
			    Dif_Speed = 4.4f;
			    Dif_WayNum = 7;
			    Dif_WaysInWay = 3;
			    break;
		    default:
			    Dif_Speed = 4.8f;
			    Dif_WayNum = 9;
			    Dif_WaysInWay = 4;
			    break;
		    }

	        CreateWays(WayNum: Dif_WayNum, 
	                               Speed: Dif_Speed,
	                               WaysInWay:Dif_WaysInWay);

	    }

	    private void CreateWays(float Speed,int WayNum , int WaysInWay)
	    {
	        float DestAngle;
	        float OneWayRange = 3.25f;
            
	        float Angle;
	        if (EvenBullet)
	        {
	            Angle = Shot.getAngleToPlayer();
	        }
	        else
	        {
	            // A half gap moves the ring so the player falls between bullets. For example,
	            // Normal's 7 ways give 360/7/2 ≈ 25.7°.
	            Angle = Shot.getAngleToPlayer() + (360f / WayNum / 2);
	        }

	        // Centres the WaysInWay rings on Angle, 3.25° apart. On Normal (3 rings) they start at
	        // Angle-3.25 and then step to Angle and Angle+3.25. With 4 rings the offsets are
	        // -4.875, -1.625, +1.625 and +4.875.
	        DestAngle = Angle - ((WaysInWay - 1) * OneWayRange / 2f);
	        for (int i = 0; i < WaysInWay; ++i)
	        {
	            ShotA[] ShA = BulletFactory.CreateNWay(
	                BulletFactory.ShotAType.FIRE,
	                ShotAInfo.Color.RED,
	                Shot.getPosition(),
	                WayNum,
	                360f / WayNum,
	                16f,
	                DestAngle,
	                -40f,
	                0f,
	                Speed,ShotA.SDType.ABSOLUTE,true,false);
	            foreach (ShotA e in ShA)
                {
	                e.FireShot();
                }
	            DestAngle += OneWayRange;
	        }
	    }
	}
}
