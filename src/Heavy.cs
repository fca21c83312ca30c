/*
 * A large enemy whose Initialize starts an attack coroutine and a move coroutine. The attack
 * coroutine waits 1.5 seconds, starts a second attack coroutine, then alternates bursts from
 * points right and left of the enemy. The second coroutine adds purple fans that open sideways
 * from the line to the player. The move coroutine rises, drifts toward the side chosen by
 * moveType, then travels further the same way.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// フェイリ：Heavy
/// 横から拡がる弾幕を発射するヘビーな弾幕を使用するフェイリ
/// </summary>
public class Heavy : BigFaily_Base {

	// 移動パターンのタイプ
	public enum MoveType {
		LeftSide,							// 左から出現
		RightSide							// 右から出現
	}

	#region フィールド

	/// <summary>
	/// Left side gives MoveSide +1 and right side -1; both horizontal moves in MVthread are scaled
	/// by it.
	/// </summary>
	public MoveType moveType;													//出現時の移動パターンを決定

	#endregion

	#region フェイリ固有のメソッド定義

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Initialize() {

		StartCoroutine("ATthread");												//攻撃スレッドを動かす
		StartCoroutine("MVthread");												//移動スレッドを動かす
	}

	#endregion

	#region メインスレッド

	/// <summary>
	/// 攻撃スレッド
	/// </summary>
	IEnumerator ATthread() {

		int Dif_SeriesNum;
		float Dif_Speed;
		float Dif_Span;

		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy: Dif_SeriesNum = 2;Dif_Speed = 3.6f;Dif_Span = 2f;break;
			case GameMaster.eDifficulty.Normal: Dif_SeriesNum = 4;Dif_Speed = 4.8f;Dif_Span = 1.5f;break;
			default: Dif_SeriesNum =5; Dif_Speed = 6.5f;Dif_Span = 1f;break;
		}

		yield return new WaitForSeconds(1.5f);

		// Started after the 1.5 second wait, and ATthread2 waits another 0.5, so the first purple
		// fans appear about 2 seconds after Initialize.
		StartCoroutine("ATthread2");											//通常弾

		while(true) {
			// Two bursts from 0.8 and 1.1 units to the right, each with Dif_SeriesNum shots and a
			// 0.0666666 interval value.
			BulletFactory.CreateSeriesShot01(BulletFactory.ShotAType.EDGE,ShotAInfo.Color.RED,
                                             getPosition()+Vector2.right*0.8f,Dif_SeriesNum,0.0666666f,Dif_Speed,
                                             (float)0f,(float)0,0,null,ShotA.SDType.PLAYER,true,false,null,true);
			BulletFactory.CreateSeriesShot01(BulletFactory.ShotAType.EDGE,ShotAInfo.Color.RED,
                                             getPosition()+Vector2.right*1.1f,Dif_SeriesNum,0.0666666f,Dif_Speed,
                                             (float)0f,(float)0,0,null,ShotA.SDType.PLAYER,true,false,null,true);
														//左右２発を打つ

			yield return new WaitForSeconds(Dif_Span);
														//左右に打つのをずらして載せる
			BulletFactory.CreateSeriesShot01(BulletFactory.ShotAType.EDGE,ShotAInfo.Color.RED,
                                             getPosition()-Vector2.right*0.8f,Dif_SeriesNum,0.0666666f,Dif_Speed,
                                             (float)0f,(float)0,0,null,ShotA.SDType.PLAYER,true,false,null,true);
			// After Dif_Span the same pair fires on the left, so each side repeats every
			// 2*Dif_Span; on Normal that is every 3 seconds.
			BulletFactory.CreateSeriesShot01(BulletFactory.ShotAType.EDGE,ShotAInfo.Color.RED,
                                             getPosition()-Vector2.right*1.1f,Dif_SeriesNum,0.0666666f,Dif_Speed,
                                             (float)0f,(float)0,0,null,ShotA.SDType.PLAYER,true,false,null,true);

			yield return new WaitForSeconds(Dif_Span);
		}

	}

	/// <summary>
	/// 攻撃スレッド２、大型弾
	/// </summary>
	IEnumerator ATthread2() {

		int Dif_WayNum = 0;
		float Dif_Speed;
		float Dif_Span;

		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy: Dif_WayNum = 1;Dif_Speed = 3f;Dif_Span = 2.4f;break;
			case GameMaster.eDifficulty.Normal: Dif_WayNum = 3;Dif_Speed = 4f;Dif_Span = 2f;break;
			default: Dif_WayNum = 4;Dif_Speed = 4.5f;Dif_Span = 1.6f;break;
		}

		yield return new WaitForSeconds(0.5f);

		while(true) {
			// Each fan starts 0.8 units to one side of the enemy, perpendicular to the player
			// direction, and centres 30 degrees off the aim; the spread 60/Dif_WayNum gives 20
			// degrees on Normal with 3 bullets.
			BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M,ShotAInfo.Color.PURPLE,
                                       getPosition()+Tools.GetUnitVector(getAngleToPlayer()+90f)*0.8f,
                                       Dif_WayNum,60f/Dif_WayNum,
                                       Dif_Speed,
                                       getAngleToPlayer()+30,
                                       0,0f,null,
                                       ShotA.SDType.ABSOLUTE,true,false);

			BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M,ShotAInfo.Color.PURPLE,
                                       getPosition()+Tools.GetUnitVector(getAngleToPlayer()-90f)*0.8f,
                                       Dif_WayNum,60f/Dif_WayNum,
                                       Dif_Speed,
                                       getAngleToPlayer()-30,
                                       0,0f,null,ShotA.SDType.ABSOLUTE,true,false);

			// The second pair repeats both fans at 0.7 of the speed, so on Normal 4 becomes 2.8
			// and each fan trails a slower copy.
			BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M,ShotAInfo.Color.PURPLE,
                                       getPosition()+Tools.GetUnitVector(getAngleToPlayer()+90f)*0.8f,
                                       Dif_WayNum,60f/Dif_WayNum,
                                       Dif_Speed*0.7f,
                                       getAngleToPlayer()+30,
                                       0,0f,null,ShotA.SDType.ABSOLUTE,true,false);

			BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M,ShotAInfo.Color.PURPLE,
                                       getPosition()+Tools.GetUnitVector(getAngleToPlayer()-90f)*0.8f,
                                       Dif_WayNum,60f/Dif_WayNum,
                                       Dif_Speed*0.7f,
                                       getAngleToPlayer()-30,
                                       0,0f,null,ShotA.SDType.ABSOLUTE,true,false);
			
			yield return new WaitForSeconds(Dif_Span);
		}
	}

	/// <summary>
	/// 移動スレッド
	/// </summary>
	IEnumerator MVthread() {
		float MoveSide = 1f;

		switch (moveType) {
			case MoveType.LeftSide: MoveSide = 1.0f;break;
			case MoveType.RightSide: MoveSide = -1.0f;break;
		}

		Move(Vector3.zero,new Vector3(0f,1f,0f),10f,MovingOrder.moveType.OutSine);

		// Issued in the same frame as the upward move; after 3 seconds the longer 12-unit move
		// continues in the same direction.
		Move(Vector3.zero,new Vector3(3f*MoveSide,0f,0f),3f,MovingOrder.moveType.OutSine);
		yield return new WaitForSeconds(3f);
		Move(Vector3.zero,new Vector3(12f*MoveSide,0f,0f),14f,MovingOrder.moveType.Linear);
	}

	#endregion

}
