/*
 * Drives an enemy that falls, slows, and then drifts upward forever under its own per-frame
 * motion, firing arrow fans at an interval set by difficulty.
 */
using UnityEngine;
using System.Collections;

public class Thunder_s4 : NormalFaliy_Base
{
	#region all routine
	protected override void Initialize()
	{
		StartCoroutine("ATthread");
		StartCoroutine("MVthread");
	}

	IEnumerator ATthread()
	{
		int Dif_WayNum = 0; float Dif_Span = 0f, Dif_Speed;

		switch ( GameMaster.GameDifficulty )
		{
			case GameMaster.eDifficulty.Easy: { Dif_WayNum = 2; Dif_Span = 3.6f; Dif_Speed = 2.6f; } break;
			case GameMaster.eDifficulty.Normal: { Dif_WayNum = 3; Dif_Span = 2.2f; Dif_Speed = 3.6f; } break;
			default: { Dif_WayNum = 4; Dif_Span = 1.4f; Dif_Speed = 4.5f; } break;
		}

		yield return new WaitForSeconds(1.5f);

		while ( true )
		{
			BulletFactory.CreateNWay01(BulletFactory.ShotAType.ARROW, ShotAInfo.Color.RED, transform.position, Dif_WayNum, 3, Dif_Speed, 0, 0, 0, null, ShotA.SDType.PLAYER, true, true);
			yield return new WaitForSeconds(Dif_Span);
		}
	}

	IEnumerator MVthread()
	{
		#region Thunder_MV
		Vector2 Speed = new Vector2(0, -6);
		bool UpFlag = false;

		while ( true )
		{
			// Once vertical speed reaches zero the flag stays set, so acceleration drops from 3 to
			// 0.5 per second. From -6 the turn comes after 2 s, and then the climb speeds up
			// slowly with no exit.
			if ( Speed.y >= 0 )
				UpFlag = true;

			if ( UpFlag == true )
			{
				Speed.y += 0.5f * GameMaster.dt;
			}
			else
			{
				Speed.y += 3f * GameMaster.dt;
			}

			// Translate with no space argument moves in local space; the displacement each frame
			// is the speed times GameMaster.dt.
			transform.Translate(Speed * GameMaster.dt);
			yield return null;
		}
		#endregion
	}
	#endregion
}
