/*
 * A familiar enemy that fires once and then deletes itself: one red ring of fire shots at a random
 * angle, then three blue ring calls set up relative to the player. The constructor stores movement
 * values on the base class plus the wait value. Start runs the base start and then launches Shoot
 * as a micro-thread, which does all of the firing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Frandle_DeepDown_U
{
	public class DD : FamiliarEnemy.CLikeShotUniqueAct
	{
		/// <summary>
		/// The value Shoot yields once before it fires, taken from the constructor's deadtime
		/// argument.
		/// </summary>
		private float time;

		public DD(float Speed, float Angle, float Accel, float MinSpeed,float deadtime)
		{
			this.Angle = Angle;
			this.Speed = Speed;
			this.Aceleration = Accel;
			this.MinSpeed = MinSpeed;
			this.time = deadtime;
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
			float Dif_MaxSpeed;
			int Dif_WayNum,Dif_WayNum2;
			switch (GameMaster.GameDifficulty)
			{
				case GameMaster.eDifficulty.Easy:
				  Dif_MaxSpeed = 1.4f;
				  Dif_WayNum = 2;
				  Dif_WayNum2 = 1;
				  break;
				case GameMaster.eDifficulty.Normal:
				  Dif_MaxSpeed = 2.8f;
				  Dif_WayNum = 6;
				  Dif_WayNum2 = 3;
				  break;
				default:
				  Dif_MaxSpeed = 4;
				  Dif_WayNum = 10;
				  Dif_WayNum2 = 5;
				  break;
			}
			yield return time;
			float angle = GameMaster.RandomRangef(0, 360);
			ShotA[] Ways =
			  BulletFactory.CreateNWay(
				BulletFactory.ShotAType.FIRE,
				ShotAInfo.Color.RED,
				Enemy.getPosition(),
				Dif_WayNum,
				360.0f / (float)Dif_WayNum,
				0,
				angle,
				1.0f,
				0.0f,
				Dif_MaxSpeed,
				ShotA.SDType.ABSOLUTE
				);

			foreach (var s in Ways)
			{
				s.FireShot();
			}

			// Across the three passes, the only argument that changes is 0.1f * i, so it takes the
			// values 0, 0.1 and 0.2.
			for (int i = 0; i < 3; ++i)
			{
			  BulletFactory.CreateNWay01(
				BulletFactory.ShotAType.FIRE,
				ShotAInfo.Color.BLUE,
				Enemy.getPosition(),
				Dif_WayNum2,
				360.0f / (float)Dif_WayNum2,
				0,
				0,
				1.5f,
				0.0f,
				Dif_MaxSpeed,
				ShotA.SDType.PLAYER,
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
