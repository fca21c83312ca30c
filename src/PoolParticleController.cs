using UnityEngine;

/// <summary>
/// Holds only a serialized animation reference; it has no behavior of its own.
/// </summary>
public class PoolParticleController : MonoBehaviour {

	[SerializeField] private MyTextureAnimation Anim;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
