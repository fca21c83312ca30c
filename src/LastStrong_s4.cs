/*
 * Drives an enemy that descends, sprays parallel shots in random directions without pause, then
 * rises away after six seconds.
 */
using UnityEngine;
using System.Collections;

public class LastStrong_s4 : BigFaily_Base
{
	#region all routine
	protected override void Initialize ()
	{
		StartCoroutine("ATthread");
		StartCoroutine("MVthread");
	}

	IEnumerator ATthread ()
	{
		yield return new WaitForSeconds(1.5f);
		StartCoroutine("ParaThread");

		while ( true )
		{
			yield return new WaitForSeconds(1.6f);
		}
	}

	IEnumerator ParaThread ()
	{
		float Dif_Speed, Dif_Span;

		switch ( GameMaster.GameDifficulty )
		{
			case GameMaster.eDifficulty.Easy: { Dif_Speed = 3.5f; Dif_Span = 0.1333333f; } break;
			case GameMaster.eDifficulty.Normal: { Dif_Speed = 5.5f; Dif_Span = 0.083333336f; } break;
			default: { Dif_Speed = 6.7f; Dif_Span = 0.06666666f; } break;
		}

		float angle = getAngleToPlayer();

		// A new Pshoot starts every interval and each one runs about half a second, so bursts
		// overlap: at the hardest 0.0667 s interval, roughly seven run at once.
		while ( true )
		{
			StartCoroutine("Pshoot", Dif_Speed);
			yield return new WaitForSeconds(Dif_Span);
		}
	}

	/// <summary>
	/// Fires five two-bullet parallel volleys 0.1 s apart, each in a fresh random direction from 0
	/// to 360 degrees.
	/// </summary>
	IEnumerator Pshoot ( float Speed )
	{
		for ( int i = 0; i < 5; i++ )
		{
			BulletFactory.CreateParallelShot01(BulletFactory.ShotAType.RICE_BLACK, ShotAInfo.Color.BLUE, getPosition(), 2, 0.1f, Speed, GameMaster.RandomRangef(0f, 360f), 0, 0, null, ShotA.SDType.ABSOLUTE);
			yield return new WaitForSeconds(0.1f);
		}
	}

	IEnumerator MVthread ()
	{
		Move(Vector3.zero, new Vector3(0, -4), 3, MovingOrder.moveType.OutSine);
		yield return new WaitForSeconds(6);
		Move(Vector3.zero, new Vector3(0, 10), 20, MovingOrder.moveType.InSine);
	}
	#endregion
}
