using UnityEngine;

//アタッチしたゲームオブジェクトをHSVの範囲で滑らかに変化させ続ける
public class SpriteColorTransController : MonoBehaviour {
	SpriteRenderer SRer;
	public float RepeatTime = 1f;

	void Awake () {
		SRer = GetComponent<SpriteRenderer>();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		Tools.ColorHSV hsv = Tools.RGBtoHSV(SRer.color);
		// Hue moves by RepeatTime per unit of GameMaster.dt; larger values cycle faster. The
		// colour is read back each frame, so changes made elsewhere carry on from there.
		hsv.h += GameMaster.dt * RepeatTime;

		SRer.color = Tools.HSVtoRGB(hsv);
	}
}
