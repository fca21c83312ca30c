/*
 * In every late update, sets the local x to a tenth of the player's x, so a player x of 20 gives
 * 2.
 */
using UnityEngine;

public class SpellEffectCameraMover : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	void LateUpdate(){
		Vector3 lpos = transform.localPosition;
		lpos.x = STGManager.PlayerPosition.x * 0.1f;
		transform.localPosition = lpos;
	}
}
