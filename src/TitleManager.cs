/*
 * Drives the title screen's visuals: on start it fades a black mask out, slides and fades the logo
 * in, then focuses the main menu. The public methods called from the menu tween the background
 * brightness and the logo between dimmed and full states, using iTween onupdate callbacks that
 * write to several quad controllers. BackBrightness keeps the last tweened value so that each new
 * tween starts where the previous one stopped. Loading the shooting scene fades the mask to black
 * while that scene loads in the background.
 */
using UnityEngine;
using System.Collections;

public class TitleManager : MonoBehaviour {
	[SerializeField] GUISelections MainMenu;

	AsyncOperation async;

	[SerializeField] SpriteRenderer BlackMaskSRer;
	[SerializeField] QuadColorController TitleLogoQCC;
	Vector3 TitleLogoPosition;
	[SerializeField] QuadColorController BackGroundQCC;
	[SerializeField] QuadColorController RemiFlaQCC;
	[SerializeField] QuadColorController FlanPrincipleQCC;

	[SerializeField] QuadColorController FlanBloomQCC;
	[SerializeField] QuadColorController FlanCrystalQCC;
	[SerializeField] QuadColorController RemiWingQCC;
	
	float BackBrightness = 1;
	
	void Awake () {
		// Keeps WaitForSeconds and the coroutine timing at normal speed.
		Time.timeScale = 1;
		TitleLogoPosition = TitleLogoQCC.transform.position;
	}

	void Start () {
		UpdateBlackMaskAlpha(1);
		// The mask fades out over 0.8 s, the same delay StartThread waits before the logo starts
		// moving.
		iTween.ValueTo(gameObject,iTween.Hash("from",BlackMaskSRer.color.a,"to",0f,"time",0.8f,"onupdate","UpdateBlackMaskAlpha"));
		StartCoroutine("StartThread");
		AudioManager.PlaySound("TitleBGM",true);
	}

	IEnumerator StartThread () {
		TitleLogoQCC.transform.position = TitleLogoPosition + Vector3.up*0.5f;
		TitleLogoQCC.QuadAlpha = 0;
		yield return new WaitForSeconds(0.8f);
		float time = 0;
		while(time < 0.8f){
			// At time 0.4 the logo sits 0.25 units above its rest position and is half opaque.
			TitleLogoQCC.transform.position = TitleLogoPosition + Vector3.up*0.5f*(1 - time/0.8f);
			TitleLogoQCC.QuadAlpha = time/0.8f;
			time += GameMaster.dt;
			yield return null;
		}
		// The loop's last frame still leaves a small offset, so snap to rest before enabling the
		// menu.
		TitleLogoQCC.transform.position = TitleLogoPosition;
		MainMenu.Focus(true);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void GotoGameStartSelect(){
		iTween.ValueTo(gameObject,iTween.Hash("from",BackBrightness,"to",0.5f,"time",0.5f,"onupdate","updateBackBrightness"));
		iTween.ValueTo(gameObject,iTween.Hash("from",TitleLogoQCC.QuadAlpha,"to",0f,"time",0.3f,"onupdate","updateTitleLogoState"));
	}
	
	public void BackFromGameStartSelect(){
		iTween.ValueTo(gameObject,iTween.Hash("from",BackBrightness,"to",1f,"time",0.5f,"onupdate","updateBackBrightness"));
		iTween.ValueTo(gameObject,iTween.Hash("from",TitleLogoQCC.QuadAlpha,"to",1f,"time",0.3f,"onupdate","updateTitleLogoState"));
	}
	
	void updateTitleLogoState(float val){
		TitleLogoQCC.QuadAlpha = val;
		// Bloom alpha runs from 0.5/2.56 at val 0 to 1/2.56 at val 1; the crystal and wing
		// brightness run from 0.5 to 1.
		FlanBloomQCC.QuadAlpha = 0.5f/2.56f + 0.5f/2.56f*val;
		FlanCrystalQCC.QuadBrightness = 1f/2 + 1f/2*val;
		RemiWingQCC.QuadBrightness = 1f/2 + 1f/2*val;
		TitleLogoQCC.transform.position = TitleLogoPosition + Vector3.up*0.5f*(1-val);
	}
	/// <summary>
	/// Like updateTitleLogoState, but it leaves the bloom, crystal and wing quads unchanged.
	/// </summary>
	void updateTitleLogoState2(float val){
		TitleLogoQCC.QuadAlpha = val;
		TitleLogoQCC.transform.position = TitleLogoPosition + Vector3.up*0.5f*(1-val);
	}
	public void GettingDark(){
		iTween.ValueTo(gameObject,iTween.Hash("from",BackBrightness,"to",0.5f,"time",0.5f,"onupdate","updateBackBrightness"));
		iTween.ValueTo(gameObject,iTween.Hash("from",TitleLogoQCC.QuadAlpha,"to",0f,"time",0.3f,"onupdate","updateTitleLogoState2"));
	}
	
	public void GettingBright(){
		iTween.ValueTo(gameObject,iTween.Hash("from",BackBrightness,"to",1f,"time",0.5f,"onupdate","updateBackBrightness"));
		iTween.ValueTo(gameObject,iTween.Hash("from",TitleLogoQCC.QuadAlpha,"to",1f,"time",0.3f,"onupdate","updateTitleLogoState2"));
	}
	
	void updateBackBrightness(float val){
		BackGroundQCC.QuadBrightness = val;
		RemiFlaQCC.QuadBrightness =  val;
		FlanPrincipleQCC.QuadBrightness = val;
		// Stored so that the next brightness tween starts from the current value.
		BackBrightness = val;
	}

	public void LoadSTGScene(){
		iTween.ValueTo(gameObject,iTween.Hash("from",BlackMaskSRer.color.a,"to",1f,"time",0.5f,"onupdate","UpdateBlackMaskAlpha"));
		StartCoroutine(LoadSTGthread());
	}

	IEnumerator LoadSTGthread () {
		async = Application.LoadLevelAsync("STGLoadScene");
		// Activation is held for 0.5 s so the scene switches only after the mask has faded to
		// black.
		async.allowSceneActivation = false;
		yield return new WaitForSeconds(0.5f);
		async.allowSceneActivation = true;
		yield return async;
	}

	void UpdateBlackMaskAlpha(float val){
		Color col = BlackMaskSRer.color;
		col.a = val;
		BlackMaskSRer.color = col;
	}
}
