/*
 * Plays named clips through a pool of AudioController objects that survives scene loads, and keeps
 * a single instance alive. Clips are registered by name with ReceiveSFXInfo. PlaySound does not
 * play at once: it queues a request with its volume already scaled. LateUpdate then flushes the
 * queue about every 1/120 second and starts one controller per name. A short per-name cooldown
 * drops repeats of a name that has just started, and the stop, pause, resume and volume calls
 * touch only active controllers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : SingletonMonoBehaviour<AudioManager>{
	/// <summary>
	/// Cloned once per pool slot in Awake, and again whenever the pool runs out.
	/// </summary>
	[SerializeField] GameObject AudioControllerPrefab;
	GameObject AudioParent;

	//音源のプリセット情報
	[Serializable]public class SFXInfo{
		public AudioClip clip;
		public string Name = "New SFX Info";
		public float volume = 1.0f;
		public enum e_SoundType:int {
			SE = 0,
			MUSIC,
		};
		public e_SoundType SoundType = e_SoundType.SE;
	}
	SFXInfo[] SFXInfoList;
	/// <summary>
	/// Pool of controllers; an inactive GameObject counts as a free slot.
	/// </summary>
	List<AudioController> AudioList = new List<AudioController>();
	/// <summary>
	/// Maps a name to its preset. ReceiveSFXInfo fills it, and PlaySound accepts only names found
	/// here.
	/// </summary>
	Dictionary<string, SFXInfo> SFXInfoDictionary = new Dictionary<string, SFXInfo>();

	//-------audioBUffer----------------//
	class PlayInfo{
		public bool IsLooping = false;
		public int num = 1;
		public float volume = 1;
	}

	float m_MasterVolume = 1.0f;
	float m_MusicVolume = 0.8f;
	float m_SEVolume = 0.8f;

	/// <summary>
	/// Requests waiting for the next flush, keyed by clip name.
	/// </summary>
	Dictionary<string, PlayInfo> AudioOrderDictionary = new Dictionary<string, PlayInfo>();
	/// <summary>
	/// Names that played recently, mapped to how many flushes they have survived; a name found here
	/// is not started again.
	/// </summary>
	Dictionary<string, int> OrderStopDictionary = new Dictionary<string, int>();
	float SoundBufferTime;

	/// <summary>
	/// These static accessors read 0 and ignore writes when no instance exists. A change affects
	/// only sounds queued afterwards, because PlaySound bakes the volume into the request.
	/// </summary>
	public static float MasterVolume{
		get {
			if (SingletonMonoBehaviour<AudioManager>.Instance) {
				return SingletonMonoBehaviour<AudioManager>.Instance.m_MasterVolume;
			}
			return 0;
		}
		set {
			if (SingletonMonoBehaviour<AudioManager>.Instance) {
				SingletonMonoBehaviour<AudioManager>.Instance.m_MasterVolume = value;
			}
		}
	}
	public static float MusicVolume{
		get {
			if (SingletonMonoBehaviour<AudioManager>.Instance) {
				return SingletonMonoBehaviour<AudioManager>.Instance.m_MusicVolume;
			}
			return 0;
		}
		set {
			if (SingletonMonoBehaviour<AudioManager>.Instance) {
				SingletonMonoBehaviour<AudioManager>.Instance.m_MusicVolume = value;
			}
		}
	}
	public static float SEVolume{
		get {
			if (SingletonMonoBehaviour<AudioManager>.Instance) {
				return SingletonMonoBehaviour<AudioManager>.Instance.m_SEVolume;
			}
			return 0;
		}
		set {
			if (SingletonMonoBehaviour<AudioManager>.Instance) {
				SingletonMonoBehaviour<AudioManager>.Instance.m_SEVolume = value;
			}
		}
	}

	void Awake(){
		//インスタンスがまだ存在しない場合はそのまま機能を使えるようにするが、
		//すでに存在していたら消す
		if (this != SingletonMonoBehaviour<AudioManager>.Instance) {
			Destroy(this.gameObject);
			Debug.LogWarning("An instance of type is not Equal");
			return;
		}
		//ールドが変わっても、削除されないようにする
		DontDestroyOnLoad(this.gameObject);


		////音声親オブジェクトを作成
		AudioParent = new GameObject("AudioParent");
		DontDestroyOnLoad(AudioParent);
		// The listener sits on the persistent parent, so it survives scene loads along with the
		// pool.
		AudioParent.AddComponent<AudioListener>();
		

		//音を同時に再生する数だけのオーディオソースを作成する
		for (int i = 0; i < 100; ++i) {
			// Creates 100 controllers up front, each left inactive so getAudioController sees it
			// as free.
			AudioController AC = (Instantiate(AudioControllerPrefab) as GameObject).GetComponent<AudioController>();
			AC.gameObject.transform.parent = AudioParent.transform;
			AC.gameObject.SetActive(false);
			AudioList.Add(AC);

			DontDestroyOnLoad(AC.gameObject);
		}

	}

	/// <summary>
	/// Entries with a null clip or name are skipped. A duplicate name makes Dictionary.Add throw;
	/// that is logged, and the first registration stays.
	/// </summary>
	public void ReceiveSFXInfo(List<SFXInfo> SFXList){
		foreach (var info in SFXList){
			if(info.clip != null && info.Name != null){
				try{
					SFXInfoDictionary.Add(info.Name, info);
				}catch(ArgumentException){
					Debug.LogError("キーが重複しています。" + info.Name );
				}
			}
		}
	}
	/// <summary>
	/// A name is removed only while it still maps to this same SFXInfo object, so one list cannot
	/// unregister an entry that another list registered under the same name.
	/// </summary>
	public void RemoveSFXInfo(List<SFXInfo> SFXList){
		foreach (var info in SFXList){
			if(info.clip != null && info.Name != null){
				try{
					SFXInfo registered;
					if(SFXInfoDictionary.TryGetValue(info.Name, out registered) && registered == info){
						SFXInfoDictionary.Remove(info.Name);
					}
				}catch(ArgumentException){
					Debug.LogError("キーが存在しません" + info.Name );
				}
			}
		}
	}

	void Start(){

	}

	void LateUpdate(){
		SoundBufferTime += GameMaster.Realdt;
		// Flushes at most once per LateUpdate, once at least 1/120 s has built up. The counter
		// resets to 0 rather than subtracting, so the remainder is lost: 0.02 s accumulated
		// flushes once and starts over at 0.
		if(SoundBufferTime >= 1.0f/120.0f){
			SoundBufferTime = 0;
			SoundBufferUpdate();
		}
	}

	void FixedUpdate(){
	}

	void SoundBufferUpdate(){
		
		foreach(var info in AudioOrderDictionary){
			if(!OrderStopDictionary.ContainsKey(info.Key)){

				// 再生可能なAudioSourceを選択
				AudioController AC = SingletonMonoBehaviour<AudioManager>.Instance.getAudioController();
				SFXInfo Info = null;
				// The lookup can miss if RemoveSFXInfo ran after the name was queued; such a
				// request is logged and skipped.
				try{
					Info = SingletonMonoBehaviour<AudioManager>.Instance.SFXInfoDictionary[info.Key];
				}catch(KeyNotFoundException){
					Debug.LogWarning("AudioManager:NotFoundSFX " + info.Key);
					continue;
				}

				// AudioSourceの設定し、再生
				AC.SetAudioClip(Info.clip);
				AC.SetLoop(info.Value.IsLooping);
				AC.SetVolume(info.Value.volume);
				// Naming the controller after the preset is what lets StopSound and
				// UpdateSoundVolume find it later.
				AC.name = Info.Name;
				AC.Play();

				OrderStopDictionary.Add(info.Key, 0);
			}
		}

		// Cooldowns are copied into a new dictionary because a Dictionary cannot change while it
		// is being enumerated. Entries at 0 or 1 are kept as value+1 and larger ones are dropped.
		// A name played in flush A becomes 1, then 2 in flush B; it is skipped in B and C and
		// removed in C, so its next request can play in flush D.
		Dictionary<string, int> dic = new Dictionary<string, int>();
		foreach(var info in OrderStopDictionary){
			if(info.Value <= 1){
				int num = OrderStopDictionary[info.Key];
				num ++;
				dic.Add(info.Key, num);
			}
		}
		OrderStopDictionary = dic;
		// Requests are consumed even when skipped, so a request made during a cooldown is lost
		// rather than delayed.
		AudioOrderDictionary.Clear();
	}
	
	/// <summary>
	/// SEを再生する
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="Loop">If set to <c>true</c> loop.</param>
	public static void PlaySound(string name, bool Loop = false){
		if( SingletonMonoBehaviour<AudioManager>.Instance != null ){
			// SFXListから名前を指定して、SFXを取得
			if(SingletonMonoBehaviour<AudioManager>.Instance.SFXInfoDictionary.ContainsKey(name) == true){
				SFXInfo SE = SingletonMonoBehaviour<AudioManager>.Instance.SFXInfoDictionary[name];

				//バッファに代入
				if(SingletonMonoBehaviour<AudioManager>.Instance.AudioOrderDictionary.ContainsKey(name)){
					int n = SingletonMonoBehaviour<AudioManager>.Instance.AudioOrderDictionary[name].num;
					n ++;
					SingletonMonoBehaviour<AudioManager>.Instance.AudioOrderDictionary[name].num = n;
				}else{
					PlayInfo p = new PlayInfo();
					p.IsLooping = Loop;
					if(SE.SoundType == SFXInfo.e_SoundType.SE){
						// Volume is clip volume × master × category; with default settings a 1.0
						// clip gives 1.0 × 1.0 × 0.8 = 0.8.
						p.volume = SE.volume * SingletonMonoBehaviour<AudioManager>.Instance.m_MasterVolume * SingletonMonoBehaviour<AudioManager>.Instance.m_SEVolume;
					}else if(SE.SoundType == SFXInfo.e_SoundType.MUSIC){
						p.volume = SE.volume * SingletonMonoBehaviour<AudioManager>.Instance.m_MasterVolume * SingletonMonoBehaviour<AudioManager>.Instance.m_MusicVolume;
					}
					SingletonMonoBehaviour<AudioManager>.Instance.AudioOrderDictionary.Add(name, p);
				}
			}else{
				// An unregistered name is logged and nothing is queued.
				Debug.LogError(name + ":AudioClip Is Not Finded");
			}
		}
	}



	/// <summary>
	/// SEを解除する
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="fadeTime">Fade time.</param>
	public static void StopSound(string name, float? fadeTime = null){
		if(SingletonMonoBehaviour<AudioManager>.Instance){
			//audioの配列をチェック
			foreach (var Ac in SingletonMonoBehaviour<AudioManager>.Instance.AudioList) {
				if (Ac.gameObject.activeInHierarchy) {
					// Every active controller with a matching name is stopped, so overlapping
					// plays of one sound all stop. Queued requests for that name remain and can
					// still start at the next flush.
					if (Ac.name == name) {
						Ac.Stop( fadeTime );
					}
				}
			}
		}
	}
	/// <summary>
	/// 全てのSEを解除する
	/// </summary>
	/// <param name="fadeTime">Fade time.</param>
	public static void StopAllSound(float? fadeTime = null){
		if(SingletonMonoBehaviour<AudioManager>.Instance){
			//audioの配列をチェック
			foreach (var Ac in SingletonMonoBehaviour<AudioManager>.Instance.AudioList) {
				if (Ac.gameObject.activeInHierarchy) {
					Ac.Stop( fadeTime );
				}
			}

			// Clearing both the queue and the cooldowns means nothing queued before this call will
			// start, and every name can play again at the next flush.
			SingletonMonoBehaviour<AudioManager>.Instance.AudioOrderDictionary.Clear();
			SingletonMonoBehaviour<AudioManager>.Instance.OrderStopDictionary.Clear();
		}
	}
	//------------------------------//

	

	//-----------停止する------------//
	/// <summary>
	/// 再生中のsoundをすべて停止する
	/// </summary>
	public static void PauseAllSound(){
		if(SingletonMonoBehaviour<AudioManager>.Instance){
			//audioの配列をチェック
			SingletonMonoBehaviour<AudioManager>.Instance.SoundBufferUpdate();
			foreach (var Ac in SingletonMonoBehaviour<AudioManager>.Instance.AudioList) {
				if (Ac.gameObject.activeInHierarchy) {
					Ac.Pause();
				}
			}
		}
	}
	/// <summary>
	/// 停止中のsoundをすべて再開する
	/// </summary>
	public static void RestartAllSound(){
		if(SingletonMonoBehaviour<AudioManager>.Instance){
			//audioの配列をチェック
			foreach (var Ac in SingletonMonoBehaviour<AudioManager>.Instance.AudioList) {
				if (Ac.gameObject.activeInHierarchy) {
					// Only controllers that report IsPausing are resumed.
					if(Ac.IsPausing){
						Ac.Play();
					}
				}
			}
		}
	}
	//------------------------------//
	


	//-----------設定の変更-----------//
	/// <summary>
	/// サウンドボリュームを変更する
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="volume">Volume.</param>
	public static void UpdateSoundVolume(string name, float volume){
		if(SingletonMonoBehaviour<AudioManager>.Instance){
			foreach (var Ac in SingletonMonoBehaviour<AudioManager>.Instance.AudioList) {
				if (Ac.gameObject.activeInHierarchy) {
					if (Ac.name == name) {
						// The volume is applied as given, without the master or category scaling
						// that PlaySound uses.
						Ac.SetVolume(volume);
					}
				}
			}
		}
	}
	//------------------------------//



	//処理に空きがあるAudioSourceを返す
	AudioController getAudioController(){
		// Returns the first inactive controller after calling Reset, and activates it so the next
		// search skips it.
		foreach(var Ac in AudioList){
			if(!Ac.gameObject.activeInHierarchy){
				Ac.Reset();
				Ac.gameObject.SetActive(true);
				return Ac;
			}
		}

		// Controllers made here are parented under AudioParent so they persist across scenes.
		AudioController AC = (Instantiate(AudioControllerPrefab) as GameObject).GetComponent<AudioController>();
		AC.gameObject.transform.parent = AudioParent.transform;
		AudioList.Add(AC);
		Debug.LogError("AudioList: List Extend!" + AudioList.Count);
		return AC;
	}

	//fade--------------------------------------------------
	class NewtonMethod
	{
		public delegate float Func(float x);

		/// <summary>
		/// Newton iteration x -= f(x)/f'(x). It stops early once |f(x)| &lt; 0.00001, or else after
		/// maxLoop steps, and returns the last x either way. For f(x) = x² − 2 with f'(x) = 2x and
		/// initX 1, x runs 1 → 1.5 → 1.41667 → 1.41422. A zero derivative gives a float division by
		/// zero, which yields infinity or NaN rather than an exception.
		/// </summary>
		public static float run(Func func, Func derive, float initX, int maxLoop)
		{
			float x = initX;
			
			for (int i = 0; i < maxLoop; i++)
			{
				float value = func(x);
				if (value < 0.00001f && value > -0.00001f) {
					break;
				}

				x -= value / derive(x);
			}
			
			return x;
		}
	}
}
