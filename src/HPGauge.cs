using UnityEngine;

public class HPGauge : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		// The cutoff follows the mouse across the screen width, 0 at the left edge and 1 at the
		// right.
		renderer.material.SetFloat("_Cutoff",
		                           Mathf.InverseLerp(0, Screen.width, Input.mousePosition.x));
	
	}
}
