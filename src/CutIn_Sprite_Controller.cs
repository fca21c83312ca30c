/*
 * Plays a player cut-in: the sprite slides in from x -10 over 0.2 s, waits until 1.1 s have
 * passed, then iTween calls UpdateAlpha to fade it from 0.627451 to 0 in 0.15 s. Both characters
 * run coroutines with the same values.
 */
using UnityEngine;
using System.Collections;

public class CutIn_Sprite_Controller : MonoBehaviour {

	private SpriteRenderer SRer;

	private enum Character{
		Reimu,
		Marisa,
	};
	[SerializeField]
	private Character CharacterType;

	// Use this for initialization
	private void Awake () {
		SRer = GetComponent<SpriteRenderer>();
	}
	// Use this for initialization
	private void Start () {
		switch(CharacterType){
		case Character.Reimu:
			StartCoroutine(ReimuCutInThread());
			break;
		case Character.Marisa:
			StartCoroutine(MarisaCutInThread());
			break;
		}
	}

	// Update is called once per frame
	private void Update () {

	}


	private IEnumerator ReimuCutInThread(){
		// MoveFrom places the object at x -10 and eases it back to where it was placed.
		iTween.MoveFrom(gameObject,iTween.Hash("x",-10.0f,"time",0.2f,"easetype",iTween.EaseType.easeOutSine));
		yield return new WaitForSeconds(1.1f);
		// "onupdate" names UpdateAlpha, which iTween calls on each step with the current value.
		iTween.ValueTo(gameObject,iTween.Hash("from",0.627451f,"to",0.0f,"time",0.15f,"onupdate","UpdateAlpha"));
	}

	private IEnumerator MarisaCutInThread(){
		iTween.MoveFrom(gameObject,iTween.Hash("x",-10.0f,"time",0.2f,"easetype",iTween.EaseType.easeOutSine));
		yield return new WaitForSeconds(1.1f);
		iTween.ValueTo(gameObject,iTween.Hash("from",0.627451f,"to",0.0f,"time",0.15f,"onupdate","UpdateAlpha"));
	}


	/// <summary>
	/// Writes alpha only and keeps the sprite's rgb.
	/// </summary>
	private void UpdateAlpha(float value){
		Color c = SRer.color;
		c.a = value;
		SRer.color = c;
	}
}
