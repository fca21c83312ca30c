/*
 * Enemy that drops in, drifts toward the side chosen in MoveTo, then exits that way while rising,
 * firing parallel arrow volleys at the player the whole time. Initialize starts the firing and
 * moving coroutines together, by name.
 */
using System.Collections;
using UnityEngine;

public class CircleDownUp : NormalFaliy_Base {

	public enum Side{
		Left,
		Right,
	}
	
	public Side MoveTo;
	
	protected override void Initialize()
	{
		StartCoroutine("ATthread");
		StartCoroutine("MVthread");
	}
	
	IEnumerator ATthread()
	{
		bool IsEasy = false;
		int Dif_ParaNum = 0;
		float Dif_ParaSpan = 0.0f;
		float Dif_Speed = 0.0f;
		float Dif_TimeSpan = 0.0f;
		//設定値の変更
		switch(GameMaster.GameDifficulty){
		case GameMaster.eDifficulty.Easy:
			Dif_ParaNum = 2;
			Dif_ParaSpan = 0.2f;
			Dif_Speed = 2.5f;
			Dif_TimeSpan = 6.0f;
			IsEasy = true;
			break;
		case GameMaster.eDifficulty.Normal:
			Dif_ParaNum = 3;
			Dif_ParaSpan = 0.2f;
			Dif_Speed = 3.0f;
			Dif_TimeSpan = 4.0f;
			IsEasy = true;
			break;
		default:
			Dif_ParaNum = 5;
			Dif_ParaSpan = 0.2f;
			Dif_Speed = 4.0f;
			Dif_TimeSpan = 2.0f;
			break;
		}
		
		yield return new WaitForSeconds(1.5f);
		while(true){
			// On Easy and Normal a cycle fires only when the roll exceeds 0.5, so some volleys are
			// skipped. Harder settings fire every cycle, for example 5 parallel arrows every 2
			// seconds.
			if( (!IsEasy) || (GameMaster.RandomRangef(0.0f,1.0f)>0.5f)){
				BulletFactory.CreateParallelShot01(
					BulletFactory.ShotAType.ARROW,ShotAInfo.Color.GREEN,
					transform.position,Dif_ParaNum,Dif_ParaSpan,Dif_Speed,0.0f,0.0f,0.0f,null,
					ShotA.SDType.PLAYER,true,false,null,null,false
				);
			}
			yield return new WaitForSeconds(Dif_TimeSpan);
		}
	}
	
	IEnumerator MVthread()
	{
		// Stays 1.0 if MoveTo holds a value that neither case matches.
		float MoveSide = 1.0f;
		switch(MoveTo){
		case Side.Left: MoveSide=-1.0f; break;
		case Side.Right: MoveSide= 1.0f; break;
		}
		
		Move(Vector2.zero,new Vector2(0.0f,-5.0f),3.0f,MovingOrder.moveType.OutSine);
		// Issued in the same frame as the drop, with no wait between. Together with the next step
		// the sideways offsets add up to 2.5 + 2.5 = 5 × MoveSide by the 3-second mark.
		Move(Vector2.zero,new Vector2(2.5f * MoveSide,0.0f),1.5f,MovingOrder.moveType.InOutSine);
		yield return new WaitForSeconds(1.5f);
		Move(Vector2.zero,new Vector2(2.5f * MoveSide,-0.0f),1.5f,MovingOrder.moveType.InOutSine);
		yield return new WaitForSeconds(1.5f);
		Move(Vector2.zero,new Vector2(10.0f * MoveSide,0.0f),6.0f,MovingOrder.moveType.InSine);
		Move(Vector2.zero,new Vector2(0.0f,3.0f),6.0f,MovingOrder.moveType.InCubic);
	}
}
