/*
 * Runs the end credits as one coroutine. It plays the music, fades a black mask, spawns a heading
 * or name object at fixed intervals, shows a logo, then loads the name entry scene. Each spawned
 * object moves itself along the shared MoveCurve. While the roll runs, holding Key1 sets the time
 * scale to 5, which shortens every WaitForSeconds gap, but the mask fades ignore the time scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StaffRollManager : MonoBehaviour {
	enum TextType{
		NAME,
		NAME_JP,
		TERM
	}
	/// <summary>
	/// Gap after each name. A heading with three names takes 1.3 + 2 + 3 × 1.3 = 7.2 s of scaled
	/// time.
	/// </summary>
	const float NameTimeSpan = 1.3f;
	const float TermTimeSpan = 2f;
	/// <summary>
	/// Pause added before each new heading on top of the previous name's gap, so the last name and
	/// the next heading are 2.6 s apart.
	/// </summary>
	const float TermBeforeAddTimeSpan = 1.3f;
	[SerializeField]private GameObject StaffTextObject;
	[SerializeField]private GameObject TermTextObject;
	[SerializeField]private GameObject StaffTextObjectJP;
	[SerializeField]private GameObject CircleLogoPrefab;
	[SerializeField]private SpriteRenderer ForeGroundBlackMaskSRer;//画面上をやんわり陰らせるための真っ黒レイヤー
	public AnimationCurve MoveCurve;

	/// <summary>
	/// True only while MainThread runs, so the fast-forward key does nothing before the roll starts
	/// or after it ends.
	/// </summary>
	private bool SpeedEnable;

	// Use this for initialization
	void Start () {
		StartCoroutine(MainThread());
	}
	
	// Update is called once per frame
	void Update () {
		// The time scale is rewritten every frame, so releasing the key restores normal speed at
		// once. At 5x, a 2 s wait passes in 0.4 s of real time.
		if(InputManager.KeyInputStatus.Key1 && SpeedEnable){
			Time.timeScale = 5f;
		}else{
			Time.timeScale = 1f;
		}
	}

	IEnumerator MainThread(){
		SpeedEnable = true;

		AudioManager.PlaySound("StaffRoll",false);
		// Fades the mask from its current alpha to 0 over 0.8 s of real time.
		TransForeBlackAlpha(0,0.8f);
		// Headings use the TERM prefab and every name uses NAME_JP.
		CreateStaffText("Director & Planner",TextType.TERM);
		yield return new WaitForSeconds(2f);
		CreateStaffText("Member01",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);

		yield return new WaitForSeconds(TermBeforeAddTimeSpan);
		CreateStaffText("Programmers",TextType.TERM);
		yield return new WaitForSeconds(2f);
		CreateStaffText("Member01",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		CreateStaffText("Member02",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		CreateStaffText("Member03",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);

		yield return new WaitForSeconds(TermBeforeAddTimeSpan);
		CreateStaffText("GraphicDesigners",TextType.TERM);
		yield return new WaitForSeconds(2f);
		CreateStaffText("Member04",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		CreateStaffText("Member05",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		CreateStaffText("Member06",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		CreateStaffText("Member07",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		CreateStaffText("Member01",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);

		yield return new WaitForSeconds(TermBeforeAddTimeSpan);
		CreateStaffText("Illustrators",TextType.TERM);
		yield return new WaitForSeconds(2f);
		CreateStaffText("Member04",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		CreateStaffText("Member08",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		CreateStaffText("Member09",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		CreateStaffText("Member10",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		CreateStaffText("Member11",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);

		yield return new WaitForSeconds(TermBeforeAddTimeSpan);
		CreateStaffText("Composers",TextType.TERM);
		yield return new WaitForSeconds(2f);
		CreateStaffText("Member05",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		CreateStaffText("Member01",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);

		yield return new WaitForSeconds(TermBeforeAddTimeSpan);
		CreateStaffText("Test Players",TextType.TERM);
		yield return new WaitForSeconds(2f);
		CreateStaffText("Member12",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		CreateStaffText("Member13",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		CreateStaffText("Member14",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		CreateStaffText("Member15",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);

		yield return new WaitForSeconds(TermBeforeAddTimeSpan);
		CreateStaffText("Documentor",TextType.TERM);
		yield return new WaitForSeconds(2f);
		CreateStaffText("Member16",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);

		yield return new WaitForSeconds(TermBeforeAddTimeSpan);
		CreateStaffText("Special Thanks",TextType.TERM);
		yield return new WaitForSeconds(2f);
		CreateStaffText("Member17",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);

		yield return new WaitForSeconds(TermBeforeAddTimeSpan);
		CreateStaffText("CooperativeCircles",TextType.TERM);
		yield return new WaitForSeconds(2f);
		CreateStaffText("Circle Alpha",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		CreateStaffText("Circle Beta",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		CreateStaffText("Circle Gamma",TextType.NAME_JP);
		yield return new WaitForSeconds(NameTimeSpan);
		// The logo appears 1.3 + 3 = 4.3 s after the last name.
		yield return new WaitForSeconds(3f);
		CreateLogo();
		// This wait is just under the 11 s that each StaffTextController takes to scroll.
		yield return new WaitForSeconds(10.5f);
		// Fades the mask back to alpha 1 over 0.8 s of real time.
		TransForeBlackAlpha(1,0.8f);
		yield return new WaitForSeconds(1f);
		// Fast-forward is turned off and the scale reset here because the time scale carries over
		// into the next scene.
		SpeedEnable = false;
		Time.timeScale = 1f;

		AudioManager.StopSound("StaffRoll",1);

		Finish();
	}

	void CreateStaffText(string text,TextType TT){
		GameObject pb = null;
		switch(TT){
		case TextType.NAME:
			pb = StaffTextObject;
			break;
		case TextType.NAME_JP:
			pb = StaffTextObjectJP;
			break;
		case TextType.TERM:
			pb = TermTextObject;
			break;
		}

		// Instantiate runs the new object's Awake at once. That fetches the TextMeshPro component
		// before the text is assigned and replaces the origin with the object's own start
		// position. MoveCurve is only read after Start, so assigning it here still takes effect.
		StaffTextController STC = (Instantiate(pb,Vector3.zero,Quaternion.identity) as GameObject).GetComponent<StaffTextController>();
		STC.MoveCurve = MoveCurve;
		STC.text = text;
	}
	//circlelogoの生成
	void CreateLogo(){
		// The logo reuses the same scrolling behaviour but receives no text.
		StaffTextController STC = (Instantiate(CircleLogoPrefab,Vector3.zero,Quaternion.identity) as GameObject).GetComponent<StaffTextController>();
		STC.MoveCurve = MoveCurve;
	}
	void Finish(){
		//シーン遷移
		Application.LoadLevel("NameEntry");
	}
	/// <summary>
	/// Starts from the mask's current alpha, so fades can follow one another from any level.
	/// Ignoring the time scale keeps the fade at real-time speed during fast-forward.
	/// </summary>
	public void TransForeBlackAlpha(float value,float time){
		iTween.ValueTo(gameObject,
		               iTween.Hash(
						"from",ForeGroundBlackMaskSRer.color.a,
						"to",value,
						"time",time,
						"onupdate","updateFBAlpha",
						"ignoretimescale",true,
						"oncomplete","TransSceneEnable"
						)
		               );
	}
	/// <summary>
	/// Called by iTween through its name. Only the alpha changes, so the mask keeps its colour.
	/// </summary>
	void updateFBAlpha(float val){
		Color col = ForeGroundBlackMaskSRer.color;
		col.a = val;
		ForeGroundBlackMaskSRer.color = col;
	}
}
