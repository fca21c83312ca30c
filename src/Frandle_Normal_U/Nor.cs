/*
 * Four familiar enemy classes, Nor1 to Nor4, that share one Shoot pattern and differ only in their
 * difficulty tables. Start launches Shoot as a micro-thread. Shoot yields once, fires an orange
 * rice ring at a random angle, then makes four red arrow ring calls set up relative to the player
 * with base angle 0, and then deletes the enemy. None of the four constructors sets movement
 * values. None of the Start methods calls base.Start(), unlike the DD, flash and La classes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Frandle_Normal_U
{
	/// <summary>
	/// The densest tables of the four: rings of 7, 12 or 18 rice shots and 5, 7 or 9 arrows for
	/// Easy, Normal and Hard.
	/// </summary>
	public class Nor1 : FamiliarEnemy.CLikeShotUniqueAct
	{
		public Nor1()
		{}

		public override void Initialize()
		{
			Enemy.setMaxHP(3000);
		}

		public override void Start()
		{
			// Only Shoot is started here, so whatever base.Start() would set up is skipped for
			// this enemy.
			StartMicroThread(Shoot());
		}

		public IEnumerator Shoot()
		{
			float Dif_Speed, Dif_Speed2;
			int Dif_WayNum, Dif_WayNum2;
			// Any GameDifficulty value other than Easy and Normal falls to the default table,
			// which has the largest counts.
			switch (GameMaster.GameDifficulty)
				{
				case GameMaster.eDifficulty.Easy:
				  Dif_Speed = 2f;
					Dif_Speed2 = 2.4f;
				  Dif_WayNum = 7;
					Dif_WayNum2 = 5;
				  break;
				case GameMaster.eDifficulty.Normal:
				  Dif_Speed = 2.5f;
					Dif_Speed2 = 3.8f;
				  Dif_WayNum = 12;
					Dif_WayNum2 = 7;
				  break;
				default:
				  Dif_Speed = 3f;
					Dif_Speed2 = 5f;
				  Dif_WayNum = 18;
					Dif_WayNum2 = 9;
				  break;
			}
			yield return 0.5f;

			float angle = GameMaster.RandomRangef(0, 360);

			// The spacing argument is 360 divided by the count; on Normal, 12 rice shots give 30
			// degrees, so twelve steps make a full turn.
			ShotA[] Ways =
			  BulletFactory.CreateNWay(
				BulletFactory.ShotAType.RICE_BLACK,
				ShotAInfo.Color.ORANGE,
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

			// Four passes whose only changing argument is 0.05f * i, giving 0, 0.05, 0.1 and 0.15;
			// the arrow count is odd on every difficulty.
			for (int i = 0; i < 4; ++i)
			  {
			  BulletFactory.CreateNWay01(
				BulletFactory.ShotAType.ARROW,
				ShotAInfo.Color.RED,
				Enemy.getPosition(),
				Dif_WayNum2,
				360.0f / (float)Dif_WayNum2,
				12.0f,
				0.0f,
				-30.0f,
				0.0f,
				Dif_Speed2,
				ShotA.SDType.PLAYER,
				true,
				false,
				0.05f * i,
				null,
				true
				);
			}

			// The enemy is removed right after the last arrow call; Shoot never yields once firing
			// has begun.
			Enemy.Delete();
	  }
	}

	/// <summary>
	/// Same pattern as Nor1 with thinner rings: 6, 10 or 14 rice shots and 3, 5 or 7 arrows.
	/// </summary>
	public class Nor2:FamiliarEnemy.CLikeShotUniqueAct
	{
		public Nor2():base()
		{}

		public override void Initialize()
		{
			Enemy.setMaxHP(3000);
		}

		public override void Start()
		{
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
					Dif_Speed2 = 2.4f;
				  Dif_WayNum = 6;
					Dif_WayNum2 = 3;
				  break;
				case GameMaster.eDifficulty.Normal:
				  Dif_Speed = 2.5f;
					Dif_Speed2 = 3.8f;
				  Dif_WayNum = 10;
					Dif_WayNum2 = 5;
				  break;
				default:
				  Dif_Speed = 3f;
					Dif_Speed2 = 5f;
				  Dif_WayNum = 14;
					Dif_WayNum2 = 7;
				  break;
			}
			yield return 0.5f;

			float angle = GameMaster.RandomRangef(0, 360);

			// On Hard, 14 rice shots give 360/14, about 25.7 degrees each.
			ShotA[] Ways =
			  BulletFactory.CreateNWay(
				BulletFactory.ShotAType.RICE_BLACK,
				ShotAInfo.Color.ORANGE,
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

			// Arrow rings use SDType.PLAYER with base angle 0, so each odd-count ring keeps its
			// middle arrow on the player; a random base angle would turn the ring off the player.
			for (int i = 0; i < 4; ++i)
			  {
			  BulletFactory.CreateNWay01(
				BulletFactory.ShotAType.ARROW,
				ShotAInfo.Color.RED,
				Enemy.getPosition(),
				Dif_WayNum2,
				360.0f / (float)Dif_WayNum2,
				12.0f,
				0.0f,
				-30.0f,
				0.0f,
				Dif_Speed2,
				ShotA.SDType.PLAYER,
				true,
				false,
				0.05f * i,
				null,
				true
				);
			}

			Enemy.Delete();
	  }
	}

	/// <summary>
	/// Nor3 is the only class here whose Easy table fires more arrows (5) than rice shots (4). Its
	/// Easy and Normal speeds are also the lowest of the four.
	/// </summary>
	public class Nor3:FamiliarEnemy.CLikeShotUniqueAct
	{
		public Nor3():base()
		{}

		public override void Initialize()
		{
			Enemy.setMaxHP(3000);
		}

		public override void Start()
		{
			StartMicroThread(Shoot());
		}

		public IEnumerator Shoot()
		{
			float Dif_Speed, Dif_Speed2;
			int Dif_WayNum, Dif_WayNum2;
			switch (GameMaster.GameDifficulty)
				{
				case GameMaster.eDifficulty.Easy:
				  Dif_Speed = 1.6f;
					Dif_Speed2 = 2f;
				  Dif_WayNum = 4;
					Dif_WayNum2 = 5;
				  break;
				case GameMaster.eDifficulty.Normal:
				  Dif_Speed = 2.4f;
					Dif_Speed2 = 3.5f;
				  Dif_WayNum = 9;
					Dif_WayNum2 = 7;
				  break;
				default:
				  Dif_Speed = 3f;
					Dif_Speed2 = 5f;
				  Dif_WayNum = 18;
					Dif_WayNum2 = 9;
				  break;
			}
			yield return 0.5f;

			float angle = GameMaster.RandomRangef(0, 360);

			// On Normal, nine rice shots give 40 degrees between them.
			ShotA[] Ways =
			  BulletFactory.CreateNWay(
				BulletFactory.ShotAType.RICE_BLACK,
				ShotAInfo.Color.ORANGE,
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

			for (int i = 0; i < 4; ++i)
			  {
			  BulletFactory.CreateNWay01(
				BulletFactory.ShotAType.ARROW,
				ShotAInfo.Color.RED,
				Enemy.getPosition(),
				Dif_WayNum2,
				360.0f / (float)Dif_WayNum2,
				12.0f,
				0.0f,
				-30.0f,
				0.0f,
				Dif_Speed2,
				ShotA.SDType.PLAYER,
				true,
				false,
				0.05f * i,
				null,
				true
				);
			}

			Enemy.Delete();
	  }
	}

	/// <summary>
	/// Nor4 matches Nor3 in its Normal counts and in all of its Hard values; its Easy table uses 5
	/// of each shot at speeds 1.9 and 2.3.
	/// </summary>
	public class Nor4:FamiliarEnemy.CLikeShotUniqueAct
	{
		public Nor4():base()
		{}

		public override void Initialize()
		{
			Enemy.setMaxHP(3000);
		}

		public override void Start()
		{
			StartMicroThread(Shoot());
		}

		public IEnumerator Shoot()
		{
			float Dif_Speed, Dif_Speed2;
			int Dif_WayNum, Dif_WayNum2;
			switch (GameMaster.GameDifficulty)
				{
				case GameMaster.eDifficulty.Easy:
				  Dif_Speed = 1.9f;
					Dif_Speed2 = 2.3f;
				  Dif_WayNum = 5;
					Dif_WayNum2 = 5;
				  break;
				case GameMaster.eDifficulty.Normal:
				  Dif_Speed = 2.5f;
					Dif_Speed2 = 3.8f;
				  Dif_WayNum = 9;
					Dif_WayNum2 = 7;
				  break;
				default:
				  Dif_Speed = 3f;
					Dif_Speed2 = 5f;
				  Dif_WayNum = 18;
					Dif_WayNum2 = 9;
				  break;
			}
			yield return 0.5f;

			float angle = GameMaster.RandomRangef(0, 360);

			ShotA[] Ways =
			  BulletFactory.CreateNWay(
				BulletFactory.ShotAType.RICE_BLACK,
				ShotAInfo.Color.ORANGE,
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

			// Same four-pass arrow volley as the other classes, with 0.05f * i running from 0 to
			// 0.15.
			for (int i = 0; i < 4; ++i)
			  {
			  BulletFactory.CreateNWay01(
				BulletFactory.ShotAType.ARROW,
				ShotAInfo.Color.RED,
				Enemy.getPosition(),
				Dif_WayNum2,
				360.0f / (float)Dif_WayNum2,
				12.0f,
				0.0f,
				-30.0f,
				0.0f,
				Dif_Speed2,
				ShotA.SDType.PLAYER,
				true,
				false,
				0.05f * i,
				null,
				true
				);
			}

			Enemy.Delete();
	  }
	}
}
