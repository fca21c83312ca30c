/*
 * Broadcasts an on/off flag to child components through SetHPFireEnabled.
 */
using UnityEngine;

public class HPIconController : MonoBehaviour {

	// Use this for initialization
	void Start() { }
	void Update() { }

	public void SetIconStatus(bool val) {
		BroadcastMessage("SetHPFireEnabled", val);
	}
}
