/*
 * Drives a large enemy that crosses in from one side, hovers, and leaves. Meanwhile, two
 * independent coroutines fire crystal pairs and orange fans at different rates. Initialize starts
 * all three coroutines at once; each attack loop has its own starting delay and its own difficulty
 * table. All shots use the enemy's position at the moment of firing.
 */
using UnityEngine;
using System.Collections;

public class Wyvern_s4 : BigFaily_Base
{
	public enum Side { Left, Right }
	public Side MoveFrom;

	#region all routine
	protected override void Initialize ()
	{
		StartCoroutine("ATthread");
		StartCoroutine("ATthread2");
		StartCoroutine("MVthread");
	}

	IEnumerator ATthread ()
	{
		float Dif_Span = 0f, Dif_Speed;

		switch ( GameMaster.GameDifficulty )
		{
			case GameMaster.eDifficulty.Easy: { Dif_Span = 1.2f; Dif_Speed = 2.4f; } break;
			case GameMaster.eDifficulty.Normal: { Dif_Span = 0.8f; Dif_Speed = 3f; } break;
			default: { Dif_Span = 0.4f; Dif_Speed = 4.8f; } break;
		}

		yield return new WaitForSeconds(1.5f);

		// Each pass fires from 0.3 right of centre, waits, then fires from 0.3 left, so the sides
		// alternate at one interval each: 0.4 s apiece at the hardest setting, 1.2 s on Easy.
		while ( true )
		{
			BulletFactory.CreateShot01(BulletFactory.ShotAType.CRYSTAL, ShotAInfo.Color.AQUA, getPosition() + new Vector2(0.3f, 0), Dif_Speed, 0, 0, 0, null, ShotA.SDType.PLAYER, true, true);
			// Same shot and point as the line above, with extra trailing arguments, so each side
			// fires two crystals per turn.
			BulletFactory.CreateShot01(BulletFactory.ShotAType.CRYSTAL, ShotAInfo.Color.AQUA, getPosition() + new Vector2(0.3f, 0), Dif_Speed, 0, 0, 0, null, ShotA.SDType.PLAYER, true, true, 0.1f, true);
			yield return new WaitForSeconds(Dif_Span);
			BulletFactory.CreateShot01(BulletFactory.ShotAType.CRYSTAL, ShotAInfo.Color.AQUA, getPosition() + new Vector2(-0.3f, 0), Dif_Speed, 0, 0, 0, null, ShotA.SDType.PLAYER, true, true);
			BulletFactory.CreateShot01(BulletFactory.ShotAType.CRYSTAL, ShotAInfo.Color.AQUA, getPosition() + new Vector2(-0.3f, 0), Dif_Speed, 0, 0, 0, null, ShotA.SDType.PLAYER, true, true, 0.1f, true);
			yield return new WaitForSeconds(Dif_Span);
		}
	}

	IEnumerator ATthread2 ()
	{
		int Dif_WayNum = 0; float Dif_WaySpan = 0f, Dif_Span = 0f, Dif_Speed;

		switch ( GameMaster.GameDifficulty )
		{
			// Easy fires a one-way fan every 4.8 s; the hardest setting fires five ways every 2.8
			// s.
			case GameMaster.eDifficulty.Easy: { Dif_WayNum = 1; Dif_WaySpan = 1; Dif_Span = 4.8f; Dif_Speed = 2f; } break;
			case GameMaster.eDifficulty.Normal: { Dif_WayNum = 3; Dif_WaySpan = 3; Dif_Span = 3.5f; Dif_Speed = 3f; } break;
			default: { Dif_WayNum = 5; Dif_WaySpan = 2f; Dif_Span = 2.8f; Dif_Speed = 4f; } break;
		}

		yield return new WaitForSeconds(1f);

		// This loop never exits on its own and runs in parallel with ATthread.
		while ( true )
		{
			BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.ORANGE, getPosition(), Dif_WayNum, Dif_WaySpan, Dif_Speed, 0, 0, 0, null, ShotA.SDType.PLAYER);
			yield return new WaitForSeconds(Dif_Span);
		}
	}

	IEnumerator MVthread ()
	{
		float MoveSide = 1;
		switch ( MoveFrom )
		{
			case Side.Left: MoveSide = 1; break;
			case Side.Right: MoveSide = -1; break;
		}

		// The waits below are cumulative: the reverse sideways move is issued 5.5 s after spawn,
		// the drop at 7 s, and the final sideways move at 8.5 s.
		Move(Vector3.zero, new Vector2(8 * MoveSide, 0), 5, MovingOrder.moveType.OutSine);
		Move(Vector3.zero, new Vector2(0, 2), 8, MovingOrder.moveType.InCubic);

		yield return new WaitForSeconds(5.5f);
		// Moving -3 times the side reverses part of the entry, mirroring with MoveFrom like every
		// other horizontal offset here.
		Move(Vector3.zero, new Vector2(-3 * MoveSide, 0), 3, MovingOrder.moveType.InOutSine);

		yield return new WaitForSeconds(1.5f);
		Move(Vector3.zero, new Vector2(0, -10), 12, MovingOrder.moveType.InSine);

		yield return new WaitForSeconds(1.5f);
		Move(Vector3.zero, new Vector2(10f * MoveSide, 0), 10, MovingOrder.moveType.InOutSine);
	}
	#endregion
}
