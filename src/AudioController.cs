/*
 * Wraps an AudioSource: play, pause, volume and clip calls pass through to it. The object
 * deactivates itself once the source is neither playing nor paused, either at once or after a
 * volume fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioController : MonoBehaviour
{
	public string name;
	[HideInInspector]
	public bool IsPausing = false;

	AudioSource AS;

	void Awake() {
		AS = GetComponent<AudioSource>();
	}

	void Update() {
		if( !AS.isPlaying && !IsPausing )
			gameObject.SetActive(false);
	}

	public void Reset() {
		IsPausing = false;
	}

	public void SetAudioClip( AudioClip AC )    { AS.clip = AC; }
	public void SetLoop( bool val )             { AS.loop = val;}
	public void SetVolume( float val )          { AS.volume = val;}

	public void Play() {
		IsPausing = false;
		AS.Play();
	}

	/// <summary>
	/// A null FadeOut stops and deactivates at once. A value fades out over that many seconds,
	/// after which the coroutine calls Stop with no argument to finish the same way.
	/// </summary>
	public void Stop( float? FadeOut=null ) {
		if( FadeOut == null ) {
			AS.Stop();
			gameObject.SetActive(false);
		} else {
			StartCoroutine( "FadeOut", FadeOut);
		}
	}

	IEnumerator FadeOut( float time ) {
		float FirstVolume = AS.volume;
		float CurrentVolume = AS.volume;
		// Volume falls from the current level to zero over time seconds, so from 0.5 with time 2
		// it falls by 0.25 per second.
		while( (CurrentVolume -= GameMaster.dt*FirstVolume/time ) > 0f ) {
			AS.volume = CurrentVolume;
			yield return null;
		}
		Stop();
	}

	public void Pause() {
		AS.Pause();
		IsPausing = true;
	}

	void OnDisable() {
		AS.Stop();
	}
}
