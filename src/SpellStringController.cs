/*
 * Fades a spell title made of two rotating string groups and a text group as one unit, passing a
 * single alpha to all three. Start hides and deactivates it. Appear reactivates it and tweens up
 * to 0.7, and Disappear tweens down to 0 and then deactivates it. Both tweens start from the text
 * group's current alpha.
 */
using UnityEngine;

//スペルエフェクトのメインスクリプト

public class SpellStringController : MonoBehaviour {

	[SerializeField]private RotSpellStringsController RotUp;
	[SerializeField]private RotSpellStringsController RotDown;
	[SerializeField]private Go_Back_SpellEffect_Controller Strings;
	
	void Awake(){

	}

	// Use this for initialization
	void Start () {
		UpdateAlpha(0f);
		DisableSelf();
	}

	public void Appear(float time){
		gameObject.SetActive(true);
		iTween.Stop(gameObject);
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from",Strings.alpha,
				"to",0.7f,
				"time",time,
				"onupdate","UpdateAlpha"
				)
			);
	}
	public void Disappear(float time){
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from",Strings.alpha,
				"to",0f,
				"time",time,
				"onupdate","UpdateAlpha",
				"oncomplete","DisableSelf"
				)
			);
	}

	private void DisableSelf(){
		gameObject.SetActive(false);
	}

	private void UpdateAlpha(float val){

		RotUp.SetAlpha(val);
		RotDown.SetAlpha(val);
		Strings.SetAlpha(val);

	}
}
