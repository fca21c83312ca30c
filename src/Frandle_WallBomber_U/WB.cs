/*
 * A familiar enemy whose Angle is aimed at a target point. Once its x passes -5 (target on the
 * left) or 5 (otherwise), it bursts into fire rings and deletes itself. Initialize starts Check, a
 * micro-thread that tests the position on each pass and calls Wallbomb when that limit is crossed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Frandle_WallBomber_U
{
	public class WB : FamiliarEnemy.CLikeShotUniqueAct
	{
		private Vector2 targetPosition;
		
		private bool LeftSide;
		
		public WB(float Speed, Vector2 Target)
		{
			this.Speed = Speed;
			targetPosition = Target;
			// A target at exactly x = 0 counts as the right side, so the trigger becomes x > 5.
			if (Target.x < 0)
				LeftSide = true;
			else
				LeftSide = false;

		}

		public override void Initialize()
		{
			StartMicroThread(Check());
			
		}

		public override void Start()
		{
			base.Start();
			// The angle is taken once, from the position at start toward the stored target.
			Angle = Tools.GetAngle(Enemy.getPosition(), targetPosition);

		}

		IEnumerator Check()
		{
			while (true)
			{
				if (LeftSide)
				{
					if (Enemy.getPosition().x < -5)
						break;
				}
				else
				{
					if (Enemy.getPosition().x > 5)
						break;
				}

				yield return null;
			}
			// Wallbomb runs in the same step the limit is crossed; if the limit is never crossed,
			// Check keeps looping.
			Wallbomb();
		}
		private void Wallbomb()
		{
			int Dif_WayNum, Dif_WayNum2, Dif_Count;
			float Dif_Speed, Dif_Speed2;
			switch (GameMaster.GameDifficulty)
				{
				case GameMaster.eDifficulty.Easy:
				  Dif_Speed = 1.5f;
					Dif_Speed2 = 2;
				  Dif_WayNum = 3;
				  Dif_WayNum2 = 2;
					Dif_Count = 2;
				  break;
				case GameMaster.eDifficulty.Normal:
				  Dif_Speed = 2;
					Dif_Speed2 = 2.7f;
				  Dif_WayNum = 5;
					Dif_WayNum2 = 3;
					Dif_Count = 3;
				  break;
				default:
				  Dif_Speed = 2.5f;
				  Dif_Speed2 = 3.4f;
				  Dif_WayNum = 10;
					Dif_WayNum2 = 5;
					Dif_Count = 4;
				  break;
			}
			float angle = GameMaster.RandomRangef(0, 360);
			ShotA[] Ways =
			  BulletFactory.CreateNWay(
				BulletFactory.ShotAType.FIRE,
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

			// Dif_Count passes, 2 to 4; on Hard, 0.066666f * i runs 0, about 0.067, 0.133 and 0.2.
			for (int i = 0; i < Dif_Count; ++i)
			{
				BulletFactory.CreateNWay01(
				BulletFactory.ShotAType.FIRE,
				ShotAInfo.Color.BLUE,
				  Enemy.getPosition(),
				  Dif_WayNum2,
				  360.0f/(float)Dif_WayNum2,
					12.0f,
					angle,
					-30.0f,
					0.0f,
					Dif_Speed2,
				  ShotA.SDType.ABSOLUTE,
				  true,
				  false,
				0.066666f * i,
				null,
				true
					);
			}
			
			Enemy.Delete();
		}



	}
}
