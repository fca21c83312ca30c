/*
 * Runs a short-lived pooled glint: ReStart sets the start time, a random speed and a random scale;
 * each Update fades it and moves it along Angle, and hands it back to InstanceManager after 0.4 s.
 */
using UnityEngine;

public class GlazeEffectController : MonoBehaviour {
	private SpriteRenderer SRer;
	private float StartTime;
	private float LivingTime;
	private float Angle;

	private float Velocity;

	private Color DefaultColor;
	// Use this for initialization
	void Awake () {
		transform.parent = InstanceManager.ObjectPoolParent.transform;
		SRer = GetComponent<SpriteRenderer> ();
		DefaultColor = SRer.color;
	}
	
	public void ReStart(){
		StartTime = GameMaster.NowFrameTime;
		Velocity = Random.Range(24.5f,25.5f);
		float ScaleX = Random.Range (0.7f,0.9f);
		transform.localScale = new Vector3 (ScaleX,ScaleX,ScaleX);
	}

	public void SetAngle(float val){
		Angle = val;
	}

	public void SetColor(Color c){
		DefaultColor = c;
	}

	void Update () {
		LivingTime = GameMaster.NowFrameTime - StartTime;
		Color c = DefaultColor;
		// Alpha is 1.5 at the start, 0.75 at 0.2 s and 0 at 0.4 s.
		c.a = 1.5f - (1.5f) * (LivingTime / 0.4f);
		SRer.color = c;
		move ();
		if (LivingTime > 0.4f) {
			InstanceManager.Destroy(gameObject);
		}
	}

	private void move(){
		// Speed drops by 20% for each 1/60 s of dt: at 60 fps, 25 becomes 20.
		Velocity -= 0.2f * Velocity * GameMaster.dt / (1.0f/60.0f);
		transform.Translate(Velocity * Mathf.Cos(Angle * Mathf.Deg2Rad) * GameMaster.dt,Velocity * Mathf.Sin(Angle * Mathf.Deg2Rad) * GameMaster.dt,0);
	}

	void OnDisable () {

	}
}
