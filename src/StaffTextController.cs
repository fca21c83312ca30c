/*
 * Scrolls one credit line from the lower left to the upper right over 11 s while turning it about
 * the y-axis from 30 to -30 degrees, then destroys it. Awake sets the start pose. MoveThread then
 * eases both position and angle with the same MoveCurve value, which is read only after Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StaffTextController : MonoBehaviour {
	TMPro.TextMeshPro Tmesh;
	public string text{
		set{
			Tmesh.text = value;
		}
	}
	const float MoveTime = 11f;
	const float StartRotation = 30f; 	const float EndRotation = -30f;
	Vector3 StartPosition = new Vector3(-1.5f,-10f,0f);
	Vector3 EndPosition = new Vector3(1.5f,10f,0f);
	
	
	public AnimationCurve MoveCurve;
	
	
	void Awake () {
		Tmesh = GetComponent<TMPro.TextMeshPro>();
	
		transform.rotation = Quaternion.Euler(0,StartRotation,0);
		transform.position = StartPosition;
	}
	
	void Start () {
		StartCoroutine(MoveThread());
	}
	
	IEnumerator MoveThread(){
		float time = 0;
		while(time < MoveTime){
			//位置の変更
			transform.position = StartPosition + (EndPosition - StartPosition) * MoveCurve.Evaluate(time/MoveTime);
			// The angle uses the same curve value as the position. If the curve returns 0.5 at 5.5
			// s, the text sits at (0, 0, 0) facing 0 degrees.
			transform.rotation = Quaternion.Euler(0,StartRotation + (EndRotation - StartRotation) * MoveCurve.Evaluate(time/MoveTime),0);
			// Advances by GameMaster.dt. The loop stops once time reaches 11, so the last pose
			// drawn may fall just short of the end pose.
			time += GameMaster.dt;
			yield return null;
		}
		Destroy(gameObject);
	}
	
	void Update () {
	}
}
