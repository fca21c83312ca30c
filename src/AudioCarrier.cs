/*
 * Registers this object's sound-effect entries with the AudioManager singleton on Awake, and
 * removes them again on destroy unless DeleteSFXOnLoad is cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioCarrier : MonoBehaviour {

	[SerializeField]
	public List< AudioManager.SFXInfo > SFXInfoList;
	[SerializeField]
	private bool DeleteSFXOnLoad = true;

	private GameObject AMObj;
	private AudioManager AudioMgr;

	void Awake() {
		AudioMgr = SingletonMonoBehaviour<AudioManager>.Instance;
		if( AudioMgr != null ) AudioMgr.ReceiveSFXInfo( SFXInfoList );
		else Debug.LogError( "AudioManager is not finded!!" );
	}

	void OnDestroy() {
		if( DeleteSFXOnLoad && AudioMgr != null )
			AudioMgr.RemoveSFXInfo( SFXInfoList );
	}
}
