/*
 * Enemy that slides in from the right, then climbs away while firing aimed arrow N-way spreads.
 * Its firing values match DownUpper_s1 except for the 3.8-second Normal interval.
 */
using System.Collections;
using UnityEngine;

//右から左へ来て上下に動く
public class RtoLUpper_s1 : NormalFaliy_Base {
	
	protected override void Initialize()
	{
		StartCoroutine("ATthread");
		StartCoroutine("MVthread");
	}
	
	IEnumerator ATthread()
	{
		int Dif_WayNum = 0;
		float Dif_WaySpan = 0.0f;
		float Dif_Speed = 2.5f;
		bool IsEasy = false;
		float Dif_Span;
		//設定値の変更
		switch(GameMaster.GameDifficulty){
		case GameMaster.eDifficulty.Easy:
			Dif_WayNum = 1;
			Dif_WaySpan = 1.0f;
			Dif_Speed = 2.1f;
			Dif_Span = 5.5f;
			IsEasy = true;
			break;
		case GameMaster.eDifficulty.Normal:
			Dif_WayNum = 3;
			Dif_WaySpan = 3.0f;
			Dif_Speed = 2.8f;
			Dif_Span = 3.8f;
			IsEasy = true;
			break;
		default:
			Dif_WayNum = 5;
			Dif_WaySpan = 2.0f;
			Dif_Speed = 3.4f;
			Dif_Span = 2.5f;
			break;
		}
		
		yield return new WaitForSeconds(1.5f);
		while(true){
			// Easy and Normal fire only when the roll exceeds 0.5. Harder settings send 5 arrows,
			// 2.0 apart, every 2.5 seconds.
			if( (!IsEasy) || (GameMaster.RandomRangef(0.0f,1.0f)>0.5f)){
				BulletFactory.CreateNWay01(
					BulletFactory.ShotAType.ARROW,ShotAInfo.Color.GREEN,
					transform.position,Dif_WayNum,Dif_WaySpan,Dif_Speed,0.0f,0.0f,0.0f,null,
					ShotA.SDType.PLAYER,true,false,0.2f,false,true
				);
			}
			yield return new WaitForSeconds(Dif_Span);
		}
	}
	
	//移動
	IEnumerator MVthread()
	{
		Move(Vector3.zero,new Vector3(-7.0f,0.0f),5.0f,MovingOrder.moveType.OutSine);
		// The 3-second wait is shorter than the 5-second slide, so the climb is issued 2 seconds
		// before the slide's duration ends.
		yield return new WaitForSeconds(3.0f);
		Move(Vector3.zero,new Vector3(0.0f,6.0f),6.0f,MovingOrder.moveType.InSine);
	}
	
}
