/*
 * Defers destruction: SmartDestroy sets a flag, and the next LateUpdate deactivates the object,
 * moves it under the SmartDestroyer singleton and registers it there.
 */
using UnityEngine;

//フレーム遅延ありの自壊機能を提供するスクリプト
public class SmartBehaviour : MonoBehaviour {

	private bool SmartDestroyFlag = false;

	public SmartBehaviour() {
	}

	/// <summary>
	/// LateUpdate改変用の自壊予約のメソッド
	/// </summary>
	/// <param name="Obj">Object.</param>
	protected void SmartDestroy(GameObject Obj) {
		SmartDestroyFlag = true;
	}

	protected virtual void LateUpdate() {

		//SmartDestroyerへ送る
		if (SmartDestroyFlag) {
			gameObject.SetActive(false);
			transform.parent = SingletonMonoBehaviour<SmartDestroyer>.Instance.gameObject.transform;
			SmartDestroyer.AddSmartDestroy(gameObject);
		}
	}
}
