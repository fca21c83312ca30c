/*
 * An enemy that drops in fast, slows, then floats back up while firing arrow fans at the player;
 * Initialize starts the two coroutines together.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// フェイリ：Thunder. 上下移動で弾幕を撒く
/// </summary>
public class Thunder_DownUp : NormalFaliy_Base {

	#region フェイリ固有のメソッド定義

	protected override void Initialize() {
		StartCoroutine("ATthread");				 //攻撃
		StartCoroutine("MVthread");				 //移動処理
	}

	#endregion

	#region メインスレッド

	/// <summary>
	/// 攻撃スレッド
	/// </summary>
	IEnumerator ATthread() {

		int Dif_WayNum = 0;
		float Dif_Span = 0.0f;
		float Dif_Speed;
		bool IsEasy = false;

		switch(GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy: Dif_WayNum = 2;Dif_Span = 4.0f;Dif_Speed = 2.1f;IsEasy = true;break;
			case GameMaster.eDifficulty.Normal:Dif_WayNum = 3;Dif_Span = 3.5f;Dif_Speed = 3.0f;break;
			default: Dif_WayNum = 4;Dif_Span = 1.4f;Dif_Speed = 3.5f;break;
		}

		yield return new WaitForSeconds(1.5f);

		while(true) {
			// On Easy a volley fires only when the random value exceeds 0.5, so roughly half of
			// them; other difficulties fire every time.
			if(IsEasy==false || GameMaster.RandomRangef(0.0f,1f)>0.5f) {
				BulletFactory.CreateNWay01(BulletFactory.ShotAType.ARROW,ShotAInfo.Color.RED,(Vector2)transform.position,Dif_WayNum,3f,Dif_Speed,0f,0f,0f,null,ShotA.SDType.PLAYER,true,true);
			}
			yield return new WaitForSeconds(Dif_Span);
		}
	}

	/// <summary>
	/// 移動スレッド
	/// </summary>
	IEnumerator MVthread() {

		Vector2 Speed = new Vector2(0,-6);
		bool UpFlag = false;

		while(true) {

			// UpFlag latches once vertical speed reaches zero and never clears, so acceleration
			// drops from 3 to 0.5; from -6, zero is reached after dt totals 2.
			if(Speed.y>=0) {				//場合によって移動特性を変える
				UpFlag = true;
			}

			if(UpFlag) {
				Speed.y += 0.5f*GameMaster.dt;
			}
			else {
				Speed.y += 3f*GameMaster.dt;
			}

			transform.Translate(Speed*GameMaster.dt,Space.World);
			yield return null;
		}
	}

	#endregion

}
