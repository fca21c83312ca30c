/*
 * A large enemy that, after 2 seconds, repeatedly launches an aimed double-circle shot carrying a
 * fan of arrows, alternating the fan's turn direction each time. Initialize starts the attack and
 * move coroutines by reference. The move coroutine slides in sideways, waits 5 seconds, then moves
 * vertically.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// フェイリ：WideSniper
/// ２重円弾幕で狙撃するフェイリ
/// </summary>
public class WideSniper : BigFaily_Base {

	// 移動パターンのタイプ
	public enum MoveType {
		LeftSide,							// 左から出現
		RightSide							// 右から出現
	}

	#region フィールド

	public MoveType moveType;												//出現時の移動パターンを決定

	#endregion

	#region フェイリ固有のメソッド定義

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Initialize() {

		StartCoroutine(ATThread());												//攻撃スレッドを動かす
		StartCoroutine(MVThread());												//移動スレッドを動かす
	}

	#endregion

	#region メインスレッド

	/// <summary>
	/// 攻撃スレッド
	/// </summary>
	IEnumerator ATThread() {

		float Dif_Speed=0f;
		int Dif_WayNum;
		float Dif_Span;

		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy: Dif_Speed = 2.6f;Dif_WayNum = 3;Dif_Span = 3.8f;break;
			case GameMaster.eDifficulty.Normal: Dif_Speed = 3.3f;Dif_WayNum = 5;Dif_Span = 2.4f;break;
			default:Dif_Speed = 3.9f;Dif_WayNum = 7;Dif_Span = 1.8f;break;
		}

		yield return new WaitForSeconds(2f);
		
		bool rotside = true;

		for(int i=0;true;++i) {											//弾を撒かせる
			
			// Even i gives true and odd gives false, so successive launches alternate true, false,
			// true.
			if(i%2==0) {
				rotside=true;
			}
			else {
				rotside=false;
			}

			ShotA Pa = BulletFactory.CreateShotA(getPosition(),BulletFactory.ShotAType.DOUBLE_CIRCLE,ShotAInfo.Color.RED);
			Pa.SetFirstShotData(6f,0,0,0,null,ShotA.SDType.PLAYER,true,true);
			
			// The fan of Dif_WayNum arrows is built at the origin, and each arrow is then attached
			// to Pa through AddShot with 0.15, the same value later passed to SetKillTime.
			ShotA[] Ch = BulletFactory.CreateNWay(BulletFactory.ShotAType.ARROW,ShotAInfo.Color.RED,Vector2.zero,Dif_WayNum,3,Dif_Speed,0f,0f,0f,
			                                      null,ShotA.SDType.PLAYER,true,true,0.5f,rotside);

			foreach(ShotA e in Ch) {
				Pa.AddShot(0.15f,e,true);
			}

			Pa.SetKillTime(0.15f,false);
			Pa.FireShot (false);

			yield return new WaitForSeconds(Dif_Span);
		}

	}

	/// <summary>
	/// 移動スレッド
	/// </summary>
	IEnumerator MVThread() {

		float MoveSide=1f;

		switch (moveType) {
			case MoveType.LeftSide: MoveSide = 1.0f;break;
			case MoveType.RightSide: MoveSide = -1.0f;break;
		}

		// MoveSide flips the 6-unit slide: +6 from the left, -6 from the right.
		Move(Vector3.zero,new Vector3(6*MoveSide,0f,0f),4f,MovingOrder.moveType.OutSine);
		yield return new WaitForSeconds(5.0f);
		Move(Vector3.zero,new Vector3(0f,10.0f,0f),14.0f,MovingOrder.moveType.InSine);

	}

	#endregion

}
