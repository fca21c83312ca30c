using UnityEngine;

public class MasterLoader : MonoBehaviour {
	// Use this for initialization
	void Awake () {
	}

	/// <summary>
	/// This scene only hands control to BootConfig.
	/// </summary>
	void Start () {
		Application.LoadLevel("BootConfig");
	}
	  
	// Update is called once per frame
	void Update () {
	}
}
