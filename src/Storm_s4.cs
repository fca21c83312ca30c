/*
 * Drives an enemy that slows its downward fall frame by frame, then drifts sideways and rises out.
 * It fires single arrows at a fixed interval throughout.
 */
using UnityEngine;
using System.Collections;

public class Storm_s4 : NormalFaliy_Base
{
	public enum Side { Left, Right }
	public Side MoveTo;

	#region all routine
	protected override void Initialize ()
	{
		StartCoroutine("ATthread");
		StartCoroutine("MVthread");
	}

	IEnumerator ATthread ()
	{
		float Dif_Span, Dif_Speed;

		switch ( GameMaster.GameDifficulty )
		{
			case GameMaster.eDifficulty.Easy: { Dif_Span = 6.5f; Dif_Speed = 2.4f; } break;
			case GameMaster.eDifficulty.Normal: { Dif_Span = 3f; Dif_Speed = 3f; } break;
			default: { Dif_Span = 1.2f; Dif_Speed = 3.2f; } break;
		}

		yield return new WaitForSeconds(1.5f);

		while ( true )
		{
			BulletFactory.CreateShot01(BulletFactory.ShotAType.ARROW, ShotAInfo.Color.ORANGE, transform.position, Dif_Speed, 0, 0, 0, null, ShotA.SDType.PLAYER);
			yield return new WaitForSeconds(Dif_Span);
		}
	}

	IEnumerator MVthread ()
	{
		float MoveSide = 1;

		// Left maps to -1 here, the reverse of the spawn-side enums in the other enemies.
		switch ( MoveTo )
		{
			case Side.Left: MoveSide = -1; break;
			case Side.Right: MoveSide = 1; break;
		}

		Vector2 Speed = new Vector2(0, -7);
		bool UpFlag = false;

		// Starting at -7 and gaining 5 per second, the vertical speed reaches zero after about 1.4
		// s. The loop then exits before moving that frame and hands over to the eased moves.
		while ( true )
		{
			if ( Speed.y >= 0 )
				UpFlag = true;

			if ( UpFlag == true )
			{
				break;
			}

			Speed.y += 5f * GameMaster.dt;
			transform.Translate(Speed * GameMaster.dt);
			yield return null;
		}

		Move(Vector3.zero, new Vector2(2f * MoveSide, 0), 4, MovingOrder.moveType.InCubic);
		Move(Vector3.zero, new Vector2(0, 10), 6, MovingOrder.moveType.InSine);
	}
	#endregion
}
