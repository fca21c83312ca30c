/*
 * A large enemy that enters from one side, then drops and leaves, while two coroutines fire
 * independently. One fires aimed crystals alternating between two side offsets, and the other
 * fires a purple aimed spread on a longer period. Initialize starts both firing coroutines and the
 * move coroutine in the same frame, and each firing coroutine reads the difficulty once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// フェイリ：Wyvern. 横から出て下に隠れる
/// </summary>
public class Wyvern_SideToDown_s1 : BigFaily_Base {

	// 出現方向
	public enum Side {
		Left,
		Right
	}

	#region フィールド

	/// <summary>
	/// Only sets the sign of horizontal moves: Left gives +1, Right -1.
	/// </summary>
	public Side MoveFrom;												//出現方向

	#endregion

	#region フェイリ固有のメソッド定義

	protected override void Initialize() {

		StartCoroutine("ATthread");				//通常攻撃１
		StartCoroutine("ATthread2");			//通常攻撃２

		StartCoroutine("MVthread");				//移動処理
	}

	#endregion

	#region メインスレッド

	/// <summary>
	/// 攻撃スレッド
	/// </summary>
	IEnumerator ATthread() {

		float Dif_Span = 0.0f;
		float Dif_Speed = 0.0f;

		switch(GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy: Dif_Span = 4.8f;Dif_Speed = 2.0f;break;
			case GameMaster.eDifficulty.Normal:Dif_Span = 3.4f;Dif_Speed = 2.6f;break;
			default: Dif_Span = 0.8f;Dif_Speed = 3.8f;break;
		}

		yield return new WaitForSeconds(1.5f);

		while (true) {
			BulletFactory.CreateShot01(BulletFactory.ShotAType.CRYSTAL,ShotAInfo.Color.RED,
			                           getPosition()+new Vector2(0.3f,0f),
			                           Dif_Speed,0f,0f,0f,null,ShotA.SDType.PLAYER,true,true);
			// Shots alternate between the +0.3 and -0.3 offsets with Dif_Span between them, so
			// each offset fires every 2*Dif_Span; Hard gives 0.8 between shots and 1.6 per side.
			yield return new WaitForSeconds(Dif_Span);

			BulletFactory.CreateShot01(BulletFactory.ShotAType.CRYSTAL,ShotAInfo.Color.RED,
			                           getPosition()+new Vector2(-0.3f,0f),
			                           Dif_Speed,0f,0f,0f,null,ShotA.SDType.PLAYER,true,true);
			yield return new WaitForSeconds(Dif_Span);
		}

	}

	/// <summary>
	/// 攻撃スレッド２、大型弾
	/// </summary>
	IEnumerator ATthread2() {

		int Dif_WayNum = 0;
		float Dif_WaySpan = 0.0f;

		float Dif_Span = 0.0f;
		float Dif_Speed;
		
		switch(GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy: Dif_WayNum = 1;Dif_WaySpan = 1.0f;Dif_Span = 8.8f;Dif_Speed = 2.2f;break;
			case GameMaster.eDifficulty.Normal: Dif_WayNum = 3;Dif_WaySpan = 3.0f;Dif_Span = 6.4f;Dif_Speed = 2.8f;break;
			default: Dif_WayNum = 5;Dif_WaySpan = 2.0f;Dif_Span = 2.8f;Dif_Speed = 3.5f;break;
		}

		// This loop starts after 1 second, half a second before the crystal loop at 1.5.
		yield return new WaitForSeconds(1.0f);

		while (true) {

			// Dif_WayNum bullets at Dif_WaySpan spacing; Easy fires a single bullet every 8.8
			// seconds.
			BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M,ShotAInfo.Color.PURPLE,
                               getPosition(),Dif_WayNum,Dif_WaySpan,
                               Dif_Speed,
                               0f,0f,0f,null,ShotA.SDType.PLAYER,true,false);

			yield return new WaitForSeconds(Dif_Span);
		}

	}

	/// <summary>
	/// 移動スレッド
	/// </summary>
	IEnumerator MVthread() {

		float MoveSide = 1.0f;									//横方向に移動する方向の補正値

		switch (MoveFrom) {
			case Side.Left: MoveSide = 1.0f;break;
			case Side.Right: MoveSide = -1.0f;break;
		}

		// The first two moves start in the same frame, and later moves follow at about 5.5, 7 and
		// 8.5 seconds; every horizontal move is scaled by MoveSide.
		Move(Vector3.zero,new Vector3(8.0f*MoveSide,0f,0f),5.0f,MovingOrder.moveType.OutSine);	//外に出るように移動
		Move(Vector3.zero,new Vector3(0f,2f,0f),8.0f,MovingOrder.moveType.InCubic);	//下に沈む

		yield return new WaitForSeconds(5.5f);

		Move(Vector3.zero,new Vector3(-3.0f*MoveSide,0f,0f),3.0f,MovingOrder.moveType.InOutSine);	//攻撃テンポ用移動
		yield return new WaitForSeconds(1.5f);
		Move(Vector3.zero,new Vector3(0f,-10.0f,0f),12.0f,MovingOrder.moveType.InSine);	//下に落下
		yield return new WaitForSeconds(1.5f);
		Move(Vector3.zero,new Vector3(10.0f*MoveSide,0f,0f),10.0f,MovingOrder.moveType.InOutSine);	//退去方向に移動

	}

	#endregion

}
