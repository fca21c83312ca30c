/*
 * Flips the Light on or off about every time seconds, counting frame time down in a coroutine.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(Light))]
public class WFX_LightFlicker : MonoBehaviour
{
	float timer;
	public float time = 0.05f;

	void Start ()
	{
		timer = time;
		StartCoroutine("Flicker");
	}
	
	IEnumerator Flicker ()
	{
		while(true)
		{			
			light.enabled = !light.enabled;
			
			do
			{
				// The do-while yields at least once, so each state lasts at least one frame, and
				// any overshoot is dropped when the timer resets.
				timer -= Time.deltaTime;
				yield return null;
			}while(timer > 0);
			
			timer = time;
		}
	}
}
