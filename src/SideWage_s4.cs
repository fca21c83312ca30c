/*
 * Drives an enemy that slides in from one side and dips, then rises away. While it moves, it
 * repeatedly fires an aimed parallel stream together with paired side shots. MVthread and
 * ParaThread run separately, and the attack loop checks the enemy's position once per round.
 */
using UnityEngine;
using System.Collections;

public class SideWage_s4 : BigFaily_Base
{
	public enum MoveSide { Left, Right }
	public MoveSide MoveFrom = MoveSide.Left;

	#region all routine
	protected override void Initialize ()
	{
		StartCoroutine("ATthread");
		StartCoroutine("MVthread");
	}

	IEnumerator ATthread ()
	{
		yield return new WaitForSeconds(1);
		StartCoroutine("ParaThread");
	}

	IEnumerator ParaThread ()
	{
		float Dif_Speed = 0f, Dif_Span;
		int Dif_SeriesNum;

		switch ( GameMaster.GameDifficulty )
		{
			case GameMaster.eDifficulty.Easy: { Dif_Speed = 4; Dif_Span = 3.6f; Dif_SeriesNum = 4; } break;
			case GameMaster.eDifficulty.Normal: { Dif_Speed = 6; Dif_Span = 2.2f; Dif_SeriesNum = 5; } break;
			default: { Dif_Speed = 7; Dif_Span = 1.6f; Dif_SeriesNum = 6; } break;
		}

		while ( true )
		{
			// The angle is measured once per series, so every volley in that series goes the same
			// way.
			float angle = getAngleToPlayer();

			for ( int i = 0; i < Dif_SeriesNum; i++ )
			{
				BulletFactory.CreateParallelShot01(BulletFactory.ShotAType.RICE_BLACK, ShotAInfo.Color.PURPLE, getPosition(), 4, 0.14f, Dif_Speed, angle, 0, 0, null, ShotA.SDType.ABSOLUTE);
				BulletFactory.CreateNWay01(BulletFactory.ShotAType.RICE_BLACK, ShotAInfo.Color.BLUE, getPosition(), 2, 90, Dif_Speed, 0, 0, 0, null, ShotA.SDType.PLAYER, true, true);
				yield return new WaitForSeconds(0.1f);
			}

			yield return new WaitForSeconds(Dif_Span);

			// The check runs only after the full pause, so a series already under way always
			// finishes; once the enemy is below -2.5 the attack stops for good.
			if ( getPosition().y < -2.5f )
				break;
		}
	}

	IEnumerator MVthread ()
	{
		float MV = 1;
		switch ( MoveFrom )
		{
			case MoveSide.Left: MV = 1; break;
			case MoveSide.Right: MV = -1; break;
		}

		Move(Vector3.zero, new Vector3(6 * MV, 0), 3, MovingOrder.moveType.OutSine);
		Move(Vector3.zero, new Vector3(0, -2), 3, MovingOrder.moveType.OutSine);
		yield return new WaitForSeconds(6f);
		Move(Vector3.zero, new Vector3(0, 10), 15, MovingOrder.moveType.InSine);
	}
	#endregion
}
