/*
 * A familiar enemy that fires two sets of fire-shot rings from its position once, red and then
 * blue, and then deletes itself. Start runs the base start and launches Shoot as a micro-thread.
 * Shoot picks speeds and counts by difficulty, yields once, and then fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Frandle_Last_U
{
	/// <summary>
	/// Like flash but waits 1.6 and uses larger rings; the count triples from Easy to Hard in the
	/// second ring, 2 to 6.
	/// </summary>
	public class La : FamiliarEnemy.CLikeShotUniqueAct
	{
		public La(float Speed, float Angle, float Accel, float MinSpeed)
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
				  Dif_Speed = 3f;
					Dif_Speed2 = 3.5f;
				  Dif_WayNum = 8;
					Dif_WayNum2 = 4;
				  break;
				default:
				  Dif_Speed = 3.5f;
					Dif_Speed2 = 5f;
				  Dif_WayNum = 12;
					Dif_WayNum2 = 6;
				  break;
			}
			yield return 1.6f;

			// One random angle is used for the red ring and for all three blue ring calls.
			float angle = GameMaster.RandomRangef(0, 360);

			// On Normal, 8 ways sit 360/8 = 45 degrees apart; on Hard, 12 ways sit 30 degrees
			// apart.
			ShotA[] Ways =
			  BulletFactory.CreateNWay(
				BulletFactory.ShotAType.FIRE,
				ShotAInfo.Color.RED,
				Enemy.getPosition(),
				Dif_WayNum,
				360.0f / (float)Dif_WayNum,
				1.0f,
				angle,
				1.5f,
				0.0f,
				Dif_Speed,
				ShotA.SDType.ABSOLUTE
				);

			foreach (var s in Ways)
			{
				s.FireShot();
			}

			// Three calls whose only changing argument is 0.1f * i, so 0, 0.1 and 0.2.
			for (int i = 0; i < 3; ++i)
			  {
			  BulletFactory.CreateNWay01(
				BulletFactory.ShotAType.FIRE,
				ShotAInfo.Color.BLUE,
				Enemy.getPosition(),
				Dif_WayNum2,
				360.0f / (float)Dif_WayNum2,
				1.5f,
				angle,
				2.0f,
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
