/*
 * Exposes prefab references, through a static accessor, from the last instance to run Awake.
 */
using UnityEngine;

public class PrefabCarrier : MonoBehaviour {
	private static PrefabCarrier Ins;

	public GameObject BossGauge;
	public GameObject GlazeEffect;
	public GameObject BigFailyCircle;

	private void Awake(){
		Ins = this;
	}

	public static PrefabCarrier GetInstance(){
		return Ins;
	}
}
