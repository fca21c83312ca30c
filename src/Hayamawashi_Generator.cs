/*
 * A generator that destroys its own GameObject once the stage clock reaches HayamawashiFinishTime,
 * checking every frame after the base initialization.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 指定時刻で消滅するジェネレータ
/// </summary>
public class Hayamawashi_Generator : WideUseEnemyGenerator {

	public float HayamawashiFinishTime;													//終了時刻

	protected override void Initialize() {
		base.Initialize();
		
		StartCoroutine(StopHayamawashi());												//止める処理の開始
	}

	IEnumerator StopHayamawashi() {
		while (true) {

			if(BaseStageManager.StageTime>=HayamawashiFinishTime) {						//終了
				Destroy(gameObject);
			}

			yield return null;
		}
	}
}
