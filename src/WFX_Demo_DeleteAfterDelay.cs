/*
 * Counts delay down by frame time and destroys the GameObject once it drops below zero.
 */
using UnityEngine;

public class WFX_Demo_DeleteAfterDelay : MonoBehaviour
{
	public float delay = 1f;
	
	void Update ()
	{
		delay -= Time.deltaTime;
		if (delay < 0)
			Destroy (gameObject);
	}
}
