/*
 * A familiar enemy that keeps firing small fans of fire shots around its Angle, in the color it
 * was given. It stops when its living time reaches the deadtime passed in, then deletes itself.
 * Start runs the base start and launches Shoot as a micro-thread. A higher difficulty gives a
 * shorter span between volleys, more shots per fan and a larger value in the Dif_Accel slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Frandle_WallBomber_U
{
	public class Bara : FamiliarEnemy.CLikeShotUniqueAct
	{
		private float time;

		/// <summary>
		/// Shot color for every volley, taken from the constructor's last argument.
		/// </summary>
		private ShotAInfo.Color col;
		public Bara(float Speed, float Angle, float Accel, float MinSpeed, float deadtime,ShotAInfo.Color c)
		{
			this.Angle = Angle;
			this.Speed = Speed;
			this.Aceleration = Accel;
			this.MinSpeed = MinSpeed;
			this.time = deadtime;
			this.col = c;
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
	  float Dif_Span;
			int Dif_WayNum;
		  float Dif_Accel;

			switch (GameMaster.GameDifficulty)
				{
				case GameMaster.eDifficulty.Easy:
				  Dif_Span = 1.2f;
				  Dif_WayNum = 1;
				  Dif_Accel = 1;
				  break;
				case GameMaster.eDifficulty.Normal:
				  Dif_Span = 1f;
				  Dif_WayNum = 2;
				  Dif_Accel = 1.2f;
				  break;
				default:
				  Dif_Span = 0.8f;
				  Dif_WayNum = 3;
				  Dif_Accel = 1.4f;
				  break;
			}
	  // The check runs before each volley; if deadtime is already passed, nothing fires and the
	  // enemy is deleted.
	  while (Enemy.getLivingTime() < time)
		{
			// Each volley rolls a fresh offset from -10 to 10 and adds it to Angle, so the fans
			// wobble around the heading.
			BulletFactory.CreateNWay01(
				BulletFactory.ShotAType.FIRE,
				col,
				Enemy.getPosition(),
				Dif_WayNum,
				15.0f,
				0.0f,
				Angle + GameMaster.RandomRangef(-10,10),
				Dif_Accel,
				0.0f,
				null,
				ShotA.SDType.ABSOLUTE,
				true,
				false,
				null,
				null,
				false
				);
			yield return Dif_Span;
		}
		Enemy.Delete();
	}
	}
}
