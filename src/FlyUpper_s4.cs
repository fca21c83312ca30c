/*
 * Drives a small enemy that rises, drifts sideways, then climbs out, with an optional repeating
 * kunai shot. The movement coroutine always starts, but the shooting coroutine starts only for
 * OneShoot, so a NoShot enemy just flies the path.
 */
using UnityEngine;
using System.Collections;

public class FlyUpper_s4 : NormalFaliy_Base
{
	public enum MoveType { FromLeft, FromRight }
	public MoveType moveType = MoveType.FromLeft;

	public enum AttackType { OneShoot, NoShot }
	public AttackType attackType = AttackType.OneShoot;

	#region all routine
	protected override void Initialize ()
	{
		switch ( attackType )
		{
			case AttackType.OneShoot:
				StartCoroutine("OneShoot_Thread");
				break;
		}

		StartCoroutine("MvThread");
	}

	IEnumerator OneShoot_Thread ()
	{
		float Dif_Speed, Dif_Span;
		int Dif_Series;

		switch ( GameMaster.GameDifficulty )
		{
			case GameMaster.eDifficulty.Easy: { Dif_Speed = 2; Dif_Span = 6; Dif_Series = 1; } break;
			case GameMaster.eDifficulty.Normal: { Dif_Speed = 3; Dif_Span = 2.5f; Dif_Series = 1; } break;
			default: { Dif_Speed = 4; Dif_Span = 2; Dif_Series = 2; } break;
		}

		yield return new WaitForSeconds(2);

		// This loop never exits on its own. Easy waits 6 s between shots, while the hardest
		// setting waits 2 s and fires two shots per series instead of one.
		while ( true )
		{
			// A random offset between -6 and 6 is drawn fresh for each series.
			BulletFactory.CreateSeriesShot01(BulletFactory.ShotAType.KUNAI, ShotAInfo.Color.AQUA, transform.position, Dif_Series, 0.1f, Dif_Speed, GameMaster.RandomRangef(-6f, 6f), 0, 0, null, ShotA.SDType.PLAYER);
			yield return new WaitForSeconds(Dif_Span);
		}
	}

	IEnumerator MvThread ()
	{
		float MoveSide = 1;
		switch ( moveType )
		{
			case MoveType.FromLeft: MoveSide = 1; break;
			case MoveType.FromRight: MoveSide = -1; break;
		}

		Move(Vector3.zero, new Vector3(0, 6), 1.8f, MovingOrder.moveType.OutCubic);
		Move(Vector3.zero, new Vector3(5 * MoveSide, 0), 1.5f, MovingOrder.moveType.OutSine);

		// Waiting 1.8 s covers the two entry calls before the next pair is issued.
		yield return new WaitForSeconds(1.8f);
		Move(Vector3.zero, new Vector3(2.5f * MoveSide, 0), 3, MovingOrder.moveType.InOutSine);
		Move(Vector3.zero, new Vector3(0, -1), 3, MovingOrder.moveType.InOutSine);

		yield return new WaitForSeconds(3);
		Move(Vector3.zero, new Vector3(0, 8), 6, MovingOrder.moveType.InSine);
		Move(Vector3.zero, new Vector3(10 * MoveSide, 0), 6, MovingOrder.moveType.InSine);
	}
	#endregion
}
