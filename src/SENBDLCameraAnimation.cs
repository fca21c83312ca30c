/*
 * Flies the camera around the world origin on a randomly chosen rotation, keeps it looking at the
 * origin, and varies its distance between 15 and 50 units.
 */
using UnityEngine;

public class SENBDLCameraAnimation : MonoBehaviour {
   
	Vector3 randomRotation;
	Vector3 randomModRotation;
    
	// Use this for initialization
	void Start () {

		randomRotation = new Vector3(
			UnityEngine.Random.Range(-1.0f,1.0f),
			UnityEngine.Random.Range(-1.0f,1.0f),
			UnityEngine.Random.Range(-1.0f,1.0f));
		randomRotation = Vector3.Normalize(randomRotation);
		
		randomModRotation = new Vector3(
			UnityEngine.Random.Range(-1.0f,1.0f),
			UnityEngine.Random.Range(-1.0f,1.0f),
			UnityEngine.Random.Range(-1.0f,1.0f));
		randomModRotation = Vector3.Normalize(randomModRotation);
	
	}
	
	// Update is called once per frame
	void Update () {
        
		// The cosine term runs between 0 and 1 and is cubed, so the camera lingers near 15; at
		// time 0 the radius is 50, and the cycle repeats every 30 seconds.
		float radius =
			15.0f +
				Mathf.Pow(Mathf.Cos(Time.time * Mathf.PI / 15.0f) * 0.5f + 0.5f,3) *
				35.0f;
		
		Vector3 pos = Quaternion.Euler(randomRotation * Time.time * 25.0f) *
			(Vector3.up * radius);
        transform.position = pos;
		transform.LookAt(Vector3.zero);
		   
	}
}
