using UnityEngine;

public class HPFireController : MonoBehaviour {

	private SpriteRenderer
		SRer;

	// Use this for initialization
	void Awake() {
	
		SRer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Start() { }
	void Update() {

	}

	/// <summary>
	/// Activeにするとヘマクロが起こるので描画だけを制御
	/// </summary>
	private void SetHPFireEnabled(bool val) {
		SRer.enabled = val;
	}
}
