/*
 * Small enemy whose path and firing pattern come from its two inspector fields. Initialize starts
 * at most one attack coroutine and one movement coroutine; NoShot starts no attack. Both attack
 * loops fix their per-difficulty values once, wait 2 seconds, then repeat. Each movement coroutine
 * serves a mirrored pair of move types and flips only the horizontal sign.
 */
using System.Collections;
using UnityEngine;
using MathExtension;

public class LesserFaily : NormalFaliy_Base {
	
	public enum MoveType{
		LeftSideToRightUp,
		RightSideToLeftUp,
		LeftUpToRightSide,
		RightUpToLeftSide,
	}
	
	public enum AttackType{
		OneShoot,
		FastShoot,
		NoShot,
	}
	
	public MoveType moveType;
	public AttackType attackType;
	
	protected override void Initialize()
	{
		// NoShot has no case, so an enemy set to it only moves.
		switch(attackType){
		case AttackType.OneShoot:
			StartCoroutine("OneShoot_Thread");
			break;
		case AttackType.FastShoot:
			StartCoroutine("FastShoot_Thread");
			break;
		}
		
		// Each mirrored pair shares one coroutine, which reads moveType again to pick its
		// horizontal sign.
		switch(moveType){
		case MoveType.LeftSideToRightUp:
		case MoveType.RightSideToLeftUp:
			StartCoroutine("SideToUpThread");
			break;
		case MoveType.LeftUpToRightSide:
		case MoveType.RightUpToLeftSide:
			StartCoroutine("UpToSideThread");
			break;
		}
	}
	
	IEnumerator OneShoot_Thread()
	{
		bool IsEasy = false;
		float Dif_Span = 0.0f;
		float Dif_Speed = 0.0f;
		//設定値の変更
		switch(GameMaster.GameDifficulty){
		case GameMaster.eDifficulty.Easy:
			Dif_Speed = 2.0f;
			Dif_Span = 4.5f;
			IsEasy = true;
			break;
		case GameMaster.eDifficulty.Normal:
			Dif_Speed = 2.5f;
			Dif_Span = 3.5f;
			IsEasy = true;
			break;
		default:
			Dif_Speed = 3.0f;
			Dif_Span = 2.0f;
			break;
		}
		
		yield return new WaitForSeconds(2.0f);
		while(true){
			// Easy and Normal fire only when the roll exceeds 0.5. Each shot draws its own random
			// value from -3 to 3 for the argument after the speed.
			if( (!IsEasy) || (GameMaster.RandomRangef(0.0f,1.0f)>0.5f)){
				BulletFactory.CreateShot01(
					BulletFactory.ShotAType.DOUBLE_CIRCLE,ShotAInfo.Color.RED,
					transform.position,Dif_Speed,
					GameMaster.RandomRangef(-3.0f,3.0f),0.0f,0.0f,null,
					ShotA.SDType.PLAYER,true,false,null,false
				);
			}
			yield return new WaitForSeconds(Dif_Span);
		}
	}
	
	IEnumerator FastShoot_Thread()
	{
		bool IsEasy = false;
		float Dif_Span = 0.0f;
		float Dif_Speed = 0.0f;
		//設定値の変更
		switch(GameMaster.GameDifficulty){
		case GameMaster.eDifficulty.Easy:
			Dif_Speed = 2.5f;
			Dif_Span = 5.8f;
			IsEasy = true;
			break;
		case GameMaster.eDifficulty.Normal:
			Dif_Speed = 3.5f;
			Dif_Span = 4.5f;
			IsEasy = true;
			break;
		default:
			Dif_Speed = 4.3f;
			Dif_Span = 3.0f;
			break;
		}
		
		yield return new WaitForSeconds(2.0f);
		while(true){
			if( (!IsEasy) || (GameMaster.RandomRangef(0.0f,1.0f)>0.5f)){
				BulletFactory.CreateShot01(
					BulletFactory.ShotAType.DOUBLE_CIRCLE,ShotAInfo.Color.ORANGE,
					transform.position,Dif_Speed,
					GameMaster.RandomRangef(-3.0f,3.0f),0.0f,0.0f,null,
					ShotA.SDType.PLAYER,true,false,null,false
				);
				// The second shot of the pair uses 80% of the speed and its own random value, so
				// on the hardest setting the pair moves at 4.3 and 3.44.
				BulletFactory.CreateShot01(
					BulletFactory.ShotAType.DOUBLE_CIRCLE,ShotAInfo.Color.ORANGE,
					transform.position,Dif_Speed * 0.8f,
					GameMaster.RandomRangef(-3.0f,3.0f),0.0f,0.0f,null,
					ShotA.SDType.PLAYER,true,false,null,false
				);
			}
			yield return new WaitForSeconds(Dif_Span);
		}
	}
	
	
	IEnumerator UpToSideThread()
	{
		float MoveSide = 1.0f;
		switch(moveType){
		case MoveType.LeftUpToRightSide: MoveSide= 1.0f; break;
		case MoveType.RightUpToLeftSide: MoveSide=-1.0f; break;
		}
		
		//移動
		Move(Vector3.zero,new Vector3(0.0f,-4.6f),3.0f,MovingOrder.moveType.OutSine);
		// Issued together with the 4.6 drop. The wait below lets both 3-second steps finish before
		// the final descent and the 10-unit sideways exit are issued.
		Move(Vector3.zero,new Vector3(1.0f * MoveSide,0.0f),3.0f,MovingOrder.moveType.OutCubic);
		yield return new WaitForSeconds(3.0f);
		Move(Vector3.zero,new Vector3(0.0f,-2.5f),4.0f,MovingOrder.moveType.InCubic);
		Move(Vector3.zero,new Vector3(10.0f * MoveSide,0.0f),6.0f,MovingOrder.moveType.InSine);
	}
	
	IEnumerator SideToUpThread()
	{
		float MoveSide = 1.0f;
		switch(moveType){
		case MoveType.LeftSideToRightUp: MoveSide= 1.0f; break;
		case MoveType.RightSideToLeftUp: MoveSide=-1.0f; break;
		}
		
		//移動
		Move(Vector3.zero,new Vector3(0.0f,1.0f),4.0f,MovingOrder.moveType.OutCubic);
		// This 12-second sideways move is still within its duration when the climb below is issued
		// after only 4 seconds.
		Move(Vector3.zero,new Vector3(10.0f * MoveSide,0.0f),12.0f,MovingOrder.moveType.OutSine);
		yield return new WaitForSeconds(4.0f);
		Move(Vector3.zero,new Vector3(0.0f,10.0f),12.0f,MovingOrder.moveType.InOutSine);
	}
	
}
