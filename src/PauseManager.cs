/*
 * Dims and blurs the game behind a pause screen, freezes game time, and later undoes all of it. A
 * pause starts either from the pause key, checked in LateUpdate, or from StartLosePause. Both go
 * through StartPauseThread, which then focuses the matching menu. ReturnGame brings play back
 * after a half-second real-time wait and can revive the player. STGManager.IsPausing is shared
 * state: it is set at the start of the pause and cleared only at the very end of the return, so
 * the pause key cannot start a second pause in between.
 */
using UnityEngine;
using System.Collections;

public class PauseManager : MonoBehaviour {

	[SerializeField]
	private GameObject BlurCamera;
	[SerializeField]
	private GameObject PauseCamera;
	/// <summary>
	/// Set when a retry or title load begins, so no other key choice in the same pause screen can
	/// start a second scene change.
	/// </summary>
	private bool GoingNextScene = false;
	[SerializeField]
	private Blur BR;
	[SerializeField]
	private SpriteRenderer MaskSRer;
	
	[SerializeField]
	private GameObject NormalStrings;
	[SerializeField]
	private GameObject LoseStrings;

	public GUISelections PauseSelections;
	public GUISelections LoseSelections;

	/// <summary>
	/// Cleared while the pause effect is tweening in and set again by CompleteToPause, so the pause
	/// key cannot restart the pause before the tween finishes.
	/// </summary>
	private bool InputEnabled = true;

	private delegate void PauseExec();

	/// <summary>
	/// Points to the last PauseManager that ran Awake; the static entry points do nothing while it
	/// is null or destroyed.
	/// </summary>
	private static PauseManager Ins = null;

	void Awake(){
		Ins = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void LateUpdate(){
		if(InputManager.KeyInputDown.Pause && InputEnabled && STGManager.PauseEnable && !STGManager.IsPausing){
			StartCoroutine(StartPauseThread(NormalPauseExec));
		}
	}

	public static void StartLosePause(){
		if(Ins){
			Ins.StartCoroutine(Ins.StartPauseThread(Ins.LosePauseExec));
		}
	}

	IEnumerator NormalPauseThread(){
		while(true){
			if(STGManager.IsPausing && InputManager.KeyInputDown.Pause && !GoingNextScene){//preesed pause button again
				StartCoroutine(ReturnGameThread(false));
				break;
			}
			else if(STGManager.IsPausing && Input.GetKeyDown(KeyCode.R) && !GoingNextScene){//retry
				STGManager.ReloadSTG();
				AudioManager.StopAllSound();
				GoingNextScene = true;
				break;
			}
			else if(STGManager.IsPausing && Input.GetKeyDown(KeyCode.T) && !GoingNextScene){//back to tittle
				STGManager.LoadTitle();
				AudioManager.StopAllSound();
				GoingNextScene = true;
				break;
			}
			yield return null;
		}
		NormalStrings.SetActive(false);
	}

	void NormalPauseExec(){
		PauseSelections.Focus();	
	}


	IEnumerator LosePauseThread(){
		while(true){
			if(STGManager.IsPausing && Input.GetKeyDown(KeyCode.C) && !GoingNextScene){//return 1up
				StartCoroutine(ReturnGameThread(true));
				break;
			}
			else if(STGManager.IsPausing && Input.GetKeyDown(KeyCode.R) && !GoingNextScene){//retry
				STGManager.ReloadSTG();
				AudioManager.StopAllSound();
				GoingNextScene = true;
				break;
			}
			else if(STGManager.IsPausing && Input.GetKeyDown(KeyCode.T) && !GoingNextScene){//back to tittle
				STGManager.LoadTitle();
				AudioManager.StopAllSound();
				GoingNextScene = true;
				break;
			}
			yield return null;
		}
		LoseStrings.SetActive(false);
	}

	void LosePauseExec(){
		LoseSelections.Focus();
	}

	/// <summary>
	/// The tween times (0.3 s) match the real-time wait below, so PE runs once the mask has reached
	/// alpha 0.3 and the blur has reached 4.35. Time.timeScale is 0 at that point, so the tweens
	/// use ignoretimescale and the wait uses Time.realtimeSinceStartup.
	/// </summary>
	IEnumerator StartPauseThread(PauseExec PE){
		AudioManager.PauseAllSound();

		InputEnabled = false;
		BlurCamera.SetActive(true);
		PauseCamera.SetActive(true);
		
		Time.timeScale = 0f;
		
		STGManager.IsPausing = true;
		
		// Mask alpha and blur start from zero so that each pause fades in from a clear view.
		Color c = MaskSRer.color;
		c.a = 0f;
		MaskSRer.color = c;
		
		BR.blurSize = 0f;

		//to pause
		iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",0.3f,"time",0.3f,"onupdate","updateMaskAlpha","ignoretimescale",true));
		iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",4.35f,"time",0.3f,"onupdate","updateBlurSize","ignoretimescale",true,"oncomplete","CompleteToPause"));
		
		float time = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup - time < 0.3f){
			yield return null;
		}

		PE();
	}

	void CompleteToPause(){
		InputEnabled = true;
	}

	public static void ReturnGame(bool PlayerReveive = false){
		if(Ins){
			Ins.StartCoroutine(Ins.ReturnGameThread(PlayerReveive));
		}
	}

	/// <summary>
	/// Counts 0.5 s by adding up GameMaster.Realdt, because Time.timeScale is still 0 here. The
	/// effects are cleared and time restarts before IsPausing is released one frame later.
	/// </summary>
	IEnumerator ReturnGameThread(bool PlayerReveive){
		float time = 0f;
		while(time < 0.5f){
			time += GameMaster.Realdt;
			yield return null;
		}


		AudioManager.RestartAllSound();
		Time.timeScale = 1f;
		Color c = MaskSRer.color;
		c.a = 0f;
		MaskSRer.color = c;
		
		BR.blurSize = 0f;
		
		yield return null;	//flame frush in here
		
		// Clearing this re-arms the pause key check in LateUpdate.
		STGManager.IsPausing = false;
		
		BlurCamera.SetActive(false);
		PauseCamera.SetActive(false);

		if(PlayerReveive){
			STGManager.RevivePlayer();	
		}
	}
	
	void updateMaskAlpha(float val){
		Color c = MaskSRer.color;
		c.a = val;
		MaskSRer.color = c;
	}

	void updateBlurSize(float val){
		BR.blurSize = val;
	}
}
