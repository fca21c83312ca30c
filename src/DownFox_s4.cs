/*
 * Drives an enemy that drops in, alternates half-circle bullet fans with short aimed kunai bursts,
 * then repeats the fans before sliding off. AtThread fixes the kunai parameters once per spawn,
 * while HalfCircleWays reads the difficulty again on each call. MvThread runs alongside, and every
 * shot uses the live position at the moment it is fired.
 */
using UnityEngine;
using System.Collections;

public class DownFox_s4 : BigFaily_Base
{
	#region all routine
	protected override void Initialize ()
	{
		StartCoroutine("AtThread");
		StartCoroutine("MvThread");
	}

	IEnumerator AtThread ()
	{
		float Dif_Speed;
		int Dif_WayNum, Dif_SeriNum;

		switch ( GameMaster.GameDifficulty )
		{
			case GameMaster.eDifficulty.Easy: { Dif_Speed = 3; Dif_WayNum = 2; Dif_SeriNum = 2; } break;
			case GameMaster.eDifficulty.Normal: { Dif_Speed = 4.5f; Dif_WayNum = 3; Dif_SeriNum = 4; } break;
			default: { Dif_Speed = 6; Dif_WayNum = 3; Dif_SeriNum = 6; } break;
		}

		yield return new WaitForSeconds(1.7f);
		HalfCircleWays();

		// The aim is taken once, before the burst, from the emitter point 0.6 to the right toward
		// the player, so later shots in the burst keep that direction even if the player moves.
		float angle = Tools.GetAngle(getPosition() + new Vector2(0.6f, 0), STGManager.PlayerPosition);

		for ( int i = 0; i < Dif_SeriNum; i++ )
		{
			// Spacing is 30 divided by one less than the way count, which every difficulty keeps
			// at 2 or more, so it never divides by zero: 2 ways sit 30 degrees apart, 3 ways 15.
			BulletFactory.CreateNWay01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED, getPosition() + new Vector2(0.6f, 0), Dif_WayNum, 30f / ( Dif_WayNum - 1 ), Dif_Speed, angle + 15, 0, 0, null, ShotA.SDType.ABSOLUTE);
			yield return new WaitForSeconds(0.06666666f);
		}

		yield return new WaitForSeconds(0.4f);
		HalfCircleWays();

		angle = Tools.GetAngle(getPosition() + new Vector2(-0.6f, 0), STGManager.PlayerPosition);

		for ( int i = 0; i < Dif_SeriNum; i++ )
		{
			BulletFactory.CreateNWay01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED, getPosition() + new Vector2(-0.6f, 0), Dif_WayNum, 30f / ( Dif_WayNum - 1 ), Dif_Speed, angle - 15, 0, 0, null, ShotA.SDType.ABSOLUTE);
			yield return new WaitForSeconds(0.06666666f);
		}

		yield return new WaitForSeconds(0.4f);
		HalfCircleWays();

		angle = Tools.GetAngle(getPosition(), STGManager.PlayerPosition);

		for ( int i = 0; i < Dif_SeriNum; i++ )
		{
			BulletFactory.CreateNWay01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.RED, getPosition(), Dif_WayNum, 30f / ( Dif_WayNum - 1 ), Dif_Speed, angle, 0, 0, null, ShotA.SDType.ABSOLUTE);
			yield return new WaitForSeconds(0.06666666f);
		}

		yield return new WaitForSeconds(1f);

		// Five more fans, one per second, close the pattern, and then the coroutine ends.
		for ( int i = 0; i < 5; i++ )
		{
			HalfCircleWays();
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Fires two fans of NORMAL_M bullets with angle arguments -2 and 2 and SDType.PLAYER. The
	/// spacing is 180 divided by the way count, so the hardest setting's 9 ways sit 20 degrees
	/// apart.
	/// </summary>
	void HalfCircleWays ()
	{
		float spd; int way;
		switch ( GameMaster.GameDifficulty )
		{
			case GameMaster.eDifficulty.Easy: { spd = 2.5f; way = 3; } break;
			case GameMaster.eDifficulty.Normal: { spd = 3.2f; way = 7; } break;
			default: { spd = 4; way = 9; } break;
		}

		BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.RED, getPosition(), way, 180f / way, spd, -2, 0, 0, null, ShotA.SDType.PLAYER);
		BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.RED, getPosition(), way, 180f / way, spd, 2, 0, 0, null, ShotA.SDType.PLAYER);
	}

	IEnumerator MvThread ()
	{
		Move(Vector3.zero, new Vector3(0, -3), 2, MovingOrder.moveType.OutSine);

		yield return new WaitForSeconds(1.5f);
		Move(Vector3.zero, new Vector3(0, -15), 20, MovingOrder.moveType.InSine);
	}
	#endregion
}
