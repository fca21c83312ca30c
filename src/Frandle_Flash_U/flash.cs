/*
 * A familiar enemy that yields once for a fixed wait and fires from its current position. It fires
 * a ring of red double-circle shots, then three ring calls of orange edge shots, and then deletes
 * itself. Shoot reads ring counts and speeds from a difficulty switch; Start launches Shoot as a
 * micro-thread after the base start. The constructor only sets the base movement fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Frandle_Flash_U
{
	public class flash : FamiliarEnemy.CLikeShotUniqueAct
	{
		public flash(float Speed, float Angle, float Accel, float MinSpeed)
		{
			this.Angle = Angle;
			this.Speed = Speed;
			this.Aceleration = Accel;
			this.MinSpeed = MinSpeed;
		}

		public override void Initialize()
		{
			Enemy.setMaxHP(3000);
		}

		public override void Start()
		{
			base.Start();
			StartMicroThread(Shoot());
		}

		public IEnumerator Shoot()
		{
	  float Dif_Speed, Dif_Speed2;
			int Dif_WayNum, Dif_WayNum2;
			switch (GameMaster.GameDifficulty)
				{
				case GameMaster.eDifficulty.Easy:
				  Dif_Speed = 2f;
					Dif_Speed2 = 2.5f;
				  Dif_WayNum = 4;
					Dif_WayNum2 = 2;
				  break;
				case GameMaster.eDifficulty.Normal:
				  Dif_Speed = 2.5f;
					Dif_Speed2 = 3.8f;
				  Dif_WayNum = 6;
				  Dif_WayNum2 = 3;
				  break;
				default:
				  Dif_Speed = 3f;
					Dif_Speed2 = 5f;
				  Dif_WayNum = 10;
				  Dif_WayNum2 = 5;
				  break;
			}
			yield return 0.9f;

			// The red ring and every orange ring call share this one random angle.
			float angle = GameMaster.RandomRangef(0, 360);

		  // The spacing argument is 360 divided by the count; on Normal, 6 ways give 60 degrees
		  // each.
		  ShotA[] Ways =
			  BulletFactory.CreateNWay(
				BulletFactory.ShotAType.DOUBLE_CIRCLE,
				ShotAInfo.Color.RED,
				Enemy.getPosition(),
				Dif_WayNum,
				360.0f / (float)Dif_WayNum,
				12.0f,
				angle,
				-30.0f,
				0.0f,
				Dif_Speed,
				ShotA.SDType.ABSOLUTE
				);

			foreach (var s in Ways)
			{
				s.FireShot();
			}

			// Only 0.1f * i changes between the three calls, giving 0, 0.1 and 0.2.
			for (int i = 0; i < 3; ++i)
			  {
			  BulletFactory.CreateNWay01(
				BulletFactory.ShotAType.EDGE_BLACK,
				ShotAInfo.Color.ORANGE,
				Enemy.getPosition(),
				Dif_WayNum2,
				360.0f / (float)Dif_WayNum2,
				12.0f,
				angle,
				-30.0f,
				0.0f,
				Dif_Speed2,
				ShotA.SDType.ABSOLUTE,
				true,
				false,
				0.1f * i,
				null,
				true
				);
			}

			Enemy.Delete();
	  }
	}
}
