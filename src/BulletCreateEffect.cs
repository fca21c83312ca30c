/*
 * Plays a spawn effect that scales and fades a sprite over AnimeLength seconds. StartAnimation
 * saves the current scale, shows the renderer, runs the size and alpha coroutines side by side and
 * schedules the hide; ResetAnimation cancels all of that and zeroes alpha.
 */
using UnityEngine;
using System.Collections;

public class BulletCreateEffect : MonoBehaviour
{
	public float AnimeLength;
	public float SizeFrom;
	public float SizeTo;
	[HideInInspector]
	public float AlphaFrom;
	[HideInInspector]
	public float AlphaTo = 1;

	[HideInInspector]
	public SpriteRenderer SRer;

	private Vector3 DefaultScale;

	private void Awake(){
		SRer = GetComponent<SpriteRenderer>();
		SRer.enabled = false;
	}
	// Use this for initialization
	private void Start ()
	{
	
	}
	
	// Update is called once per frame
	private void Update ()
	{
	
	}

	public void StartAnimation(){
		// Sizes are factors of this saved scale: SizeFrom 0.5 on a scale of 2 gives 1.
		DefaultScale = transform.localScale;
		SRer.enabled = true;
		StartCoroutine(SizeThread(SizeFrom,SizeTo,AnimeLength));
		StartCoroutine(AlphaThread(AlphaFrom,AlphaTo,AnimeLength));
		// The hide runs in Unity time, while the coroutines step by GameMaster.dt.
		Invoke("EndExecAnimation",AnimeLength);
	}
	public void ResetAnimation(){
		CancelInvoke();
		SRer.enabled = false;
		StopAllCoroutines();
		Color c = SRer.color;
		c.a = 0;
		SRer.color = c;
	}

	private IEnumerator SizeThread(float from,float to,float time){
		float CurrentTime = 0;
		while(true){
			// Time is added before the first write: with time 0.2 and dt 0.05 the factors are
			// 0.25, 0.5, 0.75, then the exact end value.
			CurrentTime += GameMaster.dt;

			if(CurrentTime >= time){
				UpdateSize(to);
				break;
			}

			UpdateSize(from + (to - from) * (CurrentTime / time));

			yield return null;
		}
	}

	private IEnumerator AlphaThread(float from,float to,float time){
		float CurrentTime = 0;
		while(true){
			CurrentTime += GameMaster.dt;
			
			if(CurrentTime >= time){
				UpdateAlpha(to);
				break;
			}
			
			UpdateAlpha(from + (to - from) * (CurrentTime / time));
			
			yield return null;
		}
	}

	private void UpdateSize(float value){
		transform.localScale = DefaultScale * value;
	}

	private void UpdateAlpha(float value){
		Color c = SRer.color;
		c.a = value;
		SRer.color = c;
	}

	private void EndExecAnimation(){
		SRer.enabled = false;
	}

}
