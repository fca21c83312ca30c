/*
 * Enemy that is thrown downward, slows to a stop, then drifts sideways and climbs off, firing
 * single arrows at the player on a difficulty-based interval.
 */
using System.Collections;
using UnityEngine;

//嵐になって下からまっすぐ上る
public class Storm_DowntoUp : NormalFaliy_Base {
	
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
		float Dif_Span;
		float Dif_Speed;
		//設定値の変更
		switch(GameMaster.GameDifficulty){
		case GameMaster.eDifficulty.Easy:
			Dif_Span = 6.5f;
			Dif_Speed = 2.0f;
			IsEasy = true;
			break;
		case GameMaster.eDifficulty.Normal:
			Dif_Span = 2.6f;
			Dif_Speed = 2.8f;
			IsEasy = true;
			break;
		default:
			Dif_Span = 1.2f;
			Dif_Speed = 3.0f;
			break;
		}
		
		yield return new WaitForSeconds(1.5f);
		while(true){
			if( (!IsEasy) || (GameMaster.RandomRangef(0.0f,1.0f)>0.5f)){
				BulletFactory.CreateShot01(
					BulletFactory.ShotAType.ARROW,ShotAInfo.Color.ORANGE,
					transform.position,Dif_Speed,0.0f,0.0f,0.0f,null,
					ShotA.SDType.PLAYER,true,false,null,false
				);
			}
			yield return new WaitForSeconds(Dif_Span);
		}
	}
	
	IEnumerator MVthread()
	{
		float MoveSide = 1.0f;
		switch(MoveTo){
		case Side.Left: MoveSide=-1.0f; break;
		case Side.Right: MoveSide= 1.0f; break;
		}
		
		Vector2 Speed = new Vector2(0.0f,-7.0f);
		bool UpFlag = false;
		//落ちたのち上へ
		while(true){
			
			// The check runs before each update. Speed starts at -7 and gains 5 per second, so the
			// loop ends after about 1.4 seconds of dt, having covered roughly 7²/(2×5) = 4.9 units
			// downward.
			if(Speed.y >= 0.0f){
				UpFlag = true;
			}
			
			if(UpFlag) break;
			//加速感を出す
			Speed.y += 5.0f * GameMaster.dt;
			// Translate works in the object's local space by default, and the step is scaled by
			// GameMaster.dt rather than by Unity's own time.
			transform.Translate(Speed * GameMaster.dt);
			
			yield return null;
		}
		
		//移動
		Move(Vector3.zero,new Vector3(2.0f * MoveSide,0.0f),4.0f,MovingOrder.moveType.InCubic);
		Move(Vector3.zero,new Vector3(0.0f,10.0f),6.0f,MovingOrder.moveType.InSine);
	}
}
