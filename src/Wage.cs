/*
 * A large enemy that sinks in two stages while firing aimed parallel volleys and stops firing once
 * it is low enough. The attack coroutine waits one second and starts the volley loop, while the
 * move coroutine runs on its own.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// フェイリ：Wage
/// 下に降りるまで並行弾を撒くフェイリ
/// </summary>
public class Wage : BigFaily_Base {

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

		yield return new WaitForSeconds(1.0f);

		StartCoroutine("ParaThread");
	}

	/// <summary>
	/// 並行弾スレッド
	/// </summary>
	IEnumerator ParaThread() {

		int Dif_ParaNum = 0;
		float Dif_Speed = 0f;
		float Dif_Span;
		int Dif_SeriesNum;

		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy: Dif_ParaNum = 2;Dif_Speed = 3.5f;Dif_Span = 3.6f;Dif_SeriesNum=4;break;
			case GameMaster.eDifficulty.Normal: Dif_ParaNum = 3;Dif_Speed = 6f;Dif_Span = 2.2f;Dif_SeriesNum=5;break;
			default: Dif_ParaNum = 4;Dif_Speed = 7f;Dif_Span = 1.6f;Dif_SeriesNum=6;break;
		}

		while (true) {
			// Aim is fixed per volley; Normal fires 5 rows of 3 parallel bullets 0.1 apart, then
			// waits 2.2, about 2.7 per cycle.
			float angle = getAngleToPlayer();

			for(int i=0;i<Dif_SeriesNum;++i) {
				BulletFactory.CreateParallelShot01(BulletFactory.ShotAType.RICE_BLACK,ShotAInfo.Color.BLUE,
				                                   getPosition(),
				                                   Dif_ParaNum,0.1f,
				                                   Dif_Speed,angle,
				                                   0f,0f,null,ShotA.SDType.ABSOLUTE,true,false);
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(Dif_Span);

			// Height is checked only after a full volley and its wait, so the enemy can pass below
			// -2.5 and still finish that cycle.
			if(getPosition().y<-2.5f)break;
		}
	}

	/// <summary>
	/// 移動スレッド
	/// </summary>
	IEnumerator MVthread() {

		Move(Vector3.zero,new Vector3(0f,-4f),3.0f,MovingOrder.moveType.OutSine);
		yield return new WaitForSeconds(3f);
		Move(Vector3.zero,new Vector3(0.0f,-10.0f),20.0f,MovingOrder.moveType.InSine);

	}

	#endregion

}
