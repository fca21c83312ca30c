/*
 * An enemy that fires shots at the player while drifting downward, with Initialize starting an
 * attack coroutine and a move coroutine together. The attack coroutine waits one second, then
 * hands off to a single-shot loop or a burst loop chosen by AttackType. Both loops read the
 * difficulty once and then fire at a fixed period forever, skipping a shot when the enemy is too
 * close to the player or too low.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// フェイリ：FlyTank
/// 巡航しながら撃つフェイリ
/// </summary>
public class FlyTank : NormalFaliy_Base {

	#region 列挙子

	/// <summary>
	/// 攻撃メソッドの選択
	/// </summary>
	public enum ATtype {
		Single,					//単発で攻撃
		Series					//連射で攻撃
	}

	#endregion

	#region フィールド

	/// <summary>
	/// Read once, one second after Initialize, so changing it after that has no effect on which
	/// loop runs.
	/// </summary>
	public FlyTank.ATtype AttackType = ATtype.Single;													//攻撃タイプ

	#endregion

	#region フェイリ固有のメソッド定義

	protected override void Initialize() {
		StartCoroutine("ATthread");				 //攻撃スレッドの動かす
		StartCoroutine("MVthread");				 //移動スレッドを動かす
	}


	#endregion

	#region メインスレッド

	/// <summary>
	/// 攻撃スレッド
	/// </summary>
	IEnumerator ATthread() {
		yield return new WaitForSeconds(1f);
		
		switch (AttackType) {
			case ATtype.Single:
				StartCoroutine("SingleFireThread");
				break;
				
			case ATtype.Series:
				StartCoroutine("SeriesFireThread");
				break;
		}
	}

	/// <summary>
	/// 単発弾スレッド
	/// </summary>
	IEnumerator SingleFireThread() {

		float Dif_Speed = 0.0f;
		float Dif_Span;

		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy: Dif_Speed = 2f;Dif_Span = 4.2f;break;
			case GameMaster.eDifficulty.Normal: Dif_Speed = 3f;Dif_Span = 2.5f;break;
			default: Dif_Speed = 4f;Dif_Span = 1.6f;break;
		}

		while (true) {
			// Squared distance is compared with 3*3, so a shot fires only beyond 3 units; at 2
			// units (4 < 9) the shot is skipped but the wait still runs.
			if((getPosition() - STGManager.PlayerPosition).sqrMagnitude > 3*3) {
				if(getPosition().y>-3.5f) {
					BulletFactory.CreateShot01(BulletFactory.ShotAType.EDGE,ShotAInfo.Color.RED,getPosition(),
					                           Dif_Speed,0f,0f,0f,null,ShotA.SDType.PLAYER,true,false);
				}
			}
			yield return new WaitForSeconds(Dif_Span);	//時間経ったら次弾を出す
		}
	}

	/// <summary>
	/// 連射弾スレッド
	/// </summary>
	IEnumerator SeriesFireThread() {

		int Dif_SeriNum = 0;
		float Dif_Speed = 0.0f;
		float Dif_Span;

		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy: Dif_SeriNum = 1;Dif_Speed = 2f;Dif_Span = 4.6f;break;
			case GameMaster.eDifficulty.Normal: Dif_SeriNum = 2;Dif_Speed = 3f;Dif_Span = 3.2f;break;
			default: Dif_SeriNum = 3;Dif_Speed = 4.5f;Dif_Span = 1.2f;break;
		}

		while (true) {
			if((getPosition() - STGManager.PlayerPosition).sqrMagnitude > 3*3) {
				if(getPosition().y>-3f) {
					// Burst count is 1, 2 or 3 by difficulty with a 0.1 interval value; the height
					// cutoff here is -3 rather than -3.5.
					BulletFactory.CreateSeriesShot01(BulletFactory.ShotAType.EDGE,ShotAInfo.Color.AQUA,getPosition(),
					                                 Dif_SeriNum,0.1f,Dif_Speed,0f,0f,0f,null,ShotA.SDType.PLAYER,true,false,null,true);
				}
			}
			yield return new WaitForSeconds(Dif_Span);	//時間経ったら次弾を出す
		}
	}


	/// <summary>
	/// 移動スレッド
	/// </summary>
	IEnumerator MVthread() {

		// One Move call carries the whole path; the coroutine ends after a single frame.
		Move(Vector3.zero,new Vector3(0f,-20f,0f),28f,MovingOrder.moveType.OutSine);
		yield return null;
	}

	#endregion
}
