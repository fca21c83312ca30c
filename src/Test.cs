using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Only holds sound clips set in the Inspector.
/// </summary>
public class Test : MonoBehaviour {
	[SerializeField]public List<AudioClip> list = new List<AudioClip>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
