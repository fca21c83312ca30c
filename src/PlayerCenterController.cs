/*
 * Spins three ring sprites around the player's centre and fades the centre and the rings in or out
 * together. The rings fade only to about half opacity, while the centre goes to full. All timing
 * uses GameMaster.dt.
 */
using UnityEngine;
using System.Collections;

public class PlayerCenterController : MonoBehaviour {

	public SpriteRenderer CenterSRer;
	public GameObject Circle;
	public SpriteRenderer CircleInSRer;
	public SpriteRenderer CircleOutSRer;
	public SpriteRenderer CircleMiddleSRer;

	/// <summary>
	/// Rings end at 128/255 ≈ 0.5 alpha when fully shown.
	/// </summary>
	private const float CircleAplha = 128f/255f;

	private float InRotSpeed = -4f;
	private float OutRotSpeed = 6f;
	private float MiddleRotSpeed = -8f;

	void Awake(){

		SetCenterAlpha(0f);
		SetCircleAlpha(0f);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each speed value is seconds per full turn, and its sign sets the direction. For example,
		// -4 gives 360/4 = 90 degrees per second in the negative direction.
		CircleInSRer.transform.Rotate(Vector3.forward*GameMaster.dt*360f/InRotSpeed);
		CircleOutSRer.transform.Rotate(Vector3.forward*GameMaster.dt*360f/OutRotSpeed);
		CircleMiddleSRer.transform.Rotate(Vector3.forward*GameMaster.dt*360f/MiddleRotSpeed);
	}

	public void EnableCenter(bool val){
		// Stops any fade still running, so a fade-in and a fade-out never alter the alpha at the
		// same time.
		StopAllCoroutines();
		if(val){
			StartCoroutine("EnableThread");
		}
		else{
			StartCoroutine("DisenableThread");
		}
	}

	IEnumerator EnableThread(){
		float alpha = 0f;
		// Alpha rises by 5 per second, so a full fade takes about 0.2 s of GameMaster.dt.
		while(alpha < 1f){
			alpha += 5f*GameMaster.dt;
			SetCircleAlpha(alpha*CircleAplha);
			SetCenterAlpha(alpha);
			yield return null;
		}
		// The loop can overshoot past 1, so the final values are set exactly.
		SetCircleAlpha(CircleAplha);
		SetCenterAlpha(1f);
	}

	IEnumerator DisenableThread(){
		float alpha = 1f;
		while(alpha > 0f){
			alpha -= 5f*GameMaster.dt;
			SetCircleAlpha(alpha*CircleAplha);
			SetCenterAlpha(alpha);
			yield return null;
		}
	}

	void SetCenterAlpha(float val){
		Color C = CenterSRer.color;
		C.a = val;
		CenterSRer.color = C;
	}

	void SetCircleAlpha(float val){
		Color C = CircleInSRer.color;
		C.a = val;
		CircleInSRer.color = C;
		C = CircleOutSRer.color;
		C.a = val;
		CircleOutSRer.color = C;
		C = CircleMiddleSRer.color;
		C.a = val;
		CircleMiddleSRer.color = C;
	}
}
