/*
 * Puts the object on a fixed sorting layer and spins it about the Y axis.
 */
using UnityEngine;

public class Mahoujin : MonoBehaviour {
	void Start () {
		renderer.sortingLayerID = 3;
	}

	void Update () {
		transform.Rotate(Vector3.up * GameMaster.dt * 500);
	}
}
