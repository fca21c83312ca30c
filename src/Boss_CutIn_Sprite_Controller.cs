/*
 * Plays a boss cut-in on a sprite: Start uses the serialized character choice to pick a coroutine,
 * which runs iTween tweens that slide the object in, let it drift slowly, then fade it and move it
 * out. The tweens call UpdateBright and UpdateAlpha by name through "onupdate", and those methods
 * rewrite the SpriteRenderer color cached in Awake.
 */
using UnityEngine;
using System.Collections;

public class Boss_CutIn_Sprite_Controller : MonoBehaviour {

	private SpriteRenderer SRer;

	private enum Character{
		Aya,
		Meirin,
		Patchouli,
		Frandle,
		Remilia, 
		Sakuya,
		Sisters,
	};
	[SerializeField]
	private Character CharacterType;

	// Use this for initialization
	private void Awake () {
		// Cached here because the tween callbacks below write its color on every step.
		SRer = GetComponent<SpriteRenderer>();
	}
	// Use this for initialization
	private void Start () {
		// Sakuya gets SakuyaThread4; every other character, Sisters included, falls to
		// DefaultThread.
		switch(CharacterType){
			case Character.Sakuya:
				StartCoroutine(SakuyaThread4());
				break;
			default:
				StartCoroutine(DefaultThread());
				break;
		}
		
	}
	private IEnumerator SakuyaThread1(){
		iTween.MoveFrom(gameObject,iTween.Hash("x",10.0f,"time",0.2f,"easetype",iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds(1.1f);
		iTween.ValueTo(gameObject,iTween.Hash("from",0.5f,"to",0.0f,"time",0.15f,"onupdate","UpdateAlpha"));
	}
	
	private IEnumerator SakuyaThread2(){
		iTween.ValueTo(gameObject,iTween.Hash("from",0.0f,"to",1.0f,"time",0.5f,"onupdate","UpdateBright","easetype",iTween.EaseType.easeOutSine));
		iTween.MoveFrom(gameObject,iTween.Hash("x",10.0f,"time",0.5f,"easetype",iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(gameObject,iTween.Hash("x",-1.0f,"time",8.0f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(1.5f);
		iTween.ValueTo(gameObject,iTween.Hash("from",1.0f,"to",0.0f,"time",0.15f,"onupdate","UpdateAlpha"));
		iTween.MoveTo(gameObject,iTween.Hash("y",3.0f,"time",0.2f,"easetype",iTween.EaseType.easeInSine));
	}

	private IEnumerator SakuyaThread3(){
		iTween.ValueTo(gameObject,iTween.Hash("from",0.0f,"to",1.0f,"time",0.5f,"onupdate","UpdateBright","easetype",iTween.EaseType.easeOutSine));
		iTween.MoveFrom(gameObject,iTween.Hash("y",-10.0f,"time",0.5f,"easetype",iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(gameObject,iTween.Hash("y",1.0f,"time",8.0f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(1.5f);
		iTween.ValueTo(gameObject,iTween.Hash("from",1.0f,"to",0.0f,"time",0.15f,"onupdate","UpdateAlpha"));
		iTween.MoveTo(gameObject,iTween.Hash("y",3.0f,"time",0.2f,"easetype",iTween.EaseType.easeInSine));
	}

	private IEnumerator SakuyaThread4(){
		// Same timing as DefaultThread; only the exit move at the end differs, going along x
		// alone.
		iTween.ValueTo(gameObject,iTween.Hash("from",0.0f,"to",1.0f,"time",0.5f,"onupdate","UpdateBright","easetype",iTween.EaseType.easeOutSine));
		iTween.MoveFrom(gameObject,iTween.Hash("x",10.0f,"time",0.5f,"easetype",iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(gameObject,iTween.Hash("x",-1.0f,"time",8.0f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(1.5f);
		iTween.ValueTo(gameObject,iTween.Hash("from",1.0f,"to",0.0f,"time",0.2f,"onupdate","UpdateAlpha"));
		iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"time",0.2f,"easetype",iTween.EaseType.linear));
	}

	private IEnumerator DefaultThread(){
		// Brightness goes 0 to 1 over 0.5 s while MoveFrom starts the object at x 10 and slides it
		// back to its placed position.
		iTween.ValueTo(gameObject,iTween.Hash("from",0.0f,"to",1.0f,"time",0.5f,"onupdate","UpdateBright","easetype",iTween.EaseType.easeOutSine));
		iTween.MoveFrom(gameObject,iTween.Hash("x",10.0f,"time",0.5f,"easetype",iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds(0.5f);
		// The linear 8-second drift toward x -1 runs for only 1.5 s before the exit tweens start.
		iTween.MoveTo(gameObject,iTween.Hash("x",-1.0f,"time",8.0f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(1.5f);
		// Alpha goes 1 to 0 in 0.2 s while the object moves toward x -8, y 2.
		iTween.ValueTo(gameObject,iTween.Hash("from",1.0f,"to",0.0f,"time",0.2f,"onupdate","UpdateAlpha"));
		iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"y",2f,"time",0.2f,"easetype",iTween.EaseType.linear));
	}


	/// <summary>
	/// Writes alpha only and keeps the current tint.
	/// </summary>
	private void UpdateAlpha(float value){
		Color c = SRer.color;
		c.a = value;
		SRer.color = c;
	}

	/// <summary>
	/// Sets r, g and b to the same value, so 0 draws the sprite black and 1 in its own colors;
	/// alpha is kept.
	/// </summary>
	private void UpdateBright(float value){
		Color c = SRer.color;
		c.r = value;
		c.g = value;
		c.b = value;
		SRer.color = c;
	}
}
