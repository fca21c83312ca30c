/*
 * Coordinates one shooting-game session as a single scene-wide instance. Awake sets the static
 * play-field bounds, creates the parent objects and stores itself in Instance. SceneLoader then
 * calls STG_Init, which runs STGLoad: it builds object pools in time-sliced chunks, loads the
 * stage scene additively and spawns the player through Start_STG. Each frame, Update caches the
 * player position and recomputes the derived bounds, and LateUpdate pans the main camera. Static
 * wrappers forward to Instance; iTween tweens call back into named methods on this object; and
 * every scene exit holds activation until its fade-out finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class STGManager : MonoBehaviour {

	/// <summary>
	/// Outer play-field bounds in world units, set to plus or minus 5 in Awake; the inset and
	/// window bounds below are derived from them.
	/// </summary>
	public static float topField;
	public static float bottomField;
	public static float leftField;
	public static float rightField;
	/// <summary>
	/// Inset bounds, 0.2 in from the top and bottom and 0.15 in from the sides; updateMyField
	/// recomputes them each frame.
	/// </summary>
	public static float myTopField;
	public static float myBottomField;
	public static float myLeftField;
	public static float myRightField;
	/// <summary>
	/// Width of the visible shooting window, 7.5 by default; SetSTGFrame tweens it between 7.5 and
	/// 10.
	/// </summary>
	public static float STGScreenSizeX;
	public static float STGScreenPosX;
	/// <summary>
	/// Left and right edges of the visible window in world x, recomputed each frame by
	/// updateEBBorder from the player position.
	/// </summary>
	public static float EBLeftBorder;
	public static float EBRightBorder;
	[SerializeField]
	GameObject MainCamera;
	[SerializeField] GameObject STGCamera;
	/// <summary>
	/// Kept static so the static ShakeCamera can reach the controllers; both are filled in Awake.
	/// </summary>
	static Camera_Controller STGCC;
	[SerializeField] GameObject OutFrameCamera;
	static Camera_Controller OutFrameCC;
	[SerializeField] MyColorBurnEffect BurnColorEffector;

	public static GameObject Player;
	/// <summary>
	/// Keeps its previous value on frames where no object tagged Player exists.
	/// </summary>
	public static Vector2 PlayerPosition;

	static BasePlayerUnit BasePlayercmp;
	[HideInInspector] public UIManager UIMgr;

	public static GameObject PlayerBulletParent;
	public static GameObject EnemyParent;
	public static GameObject ParticleParent;

	/// <summary>
	/// The pool-building enumerator that STGLoad is currently stepping.
	/// </summary>
	private IEnumerator LoadThread;
	/// <summary>
	/// Set at the end of STGLoad; SceneLoader polls it to know the shooting scene is ready.
	/// </summary>
	[HideInInspector] public bool IsSTGLoadFinish;

	/// <summary>
	/// Indexed by (int)GameMaster.playerUnitID, both at first spawn and on revive.
	/// </summary>
	[SerializeField] private GameObject[] PlayerUnitPrefabs = new GameObject[2];

	/// <summary>
	/// Set in Awake. While it is null, the static getters below return false, their setters are
	/// ignored, and most static calls do nothing.
	/// </summary>
	private static STGManager Instance = null;

	public bool m_PlayerFireEnabled;
	/// <summary>
	/// This property and the four below read and write matching instance fields, so the flags live
	/// and reset with the manager object rather than with static state.
	/// </summary>
	public static bool PlayerFireEnabled{
		get{
			if( Instance ){
				return Instance.m_PlayerFireEnabled;
			}
			return false;
		}set{
			if( Instance ){
				Instance.m_PlayerFireEnabled = value;
			}
		}
	}
	public bool m_PlayerMoveEnabled;
	public static bool PlayerMoveEnabled{
		get{
			if( Instance ){
				return Instance.m_PlayerMoveEnabled;
			}
			return false;
		}set{
			if( Instance ){
				Instance.m_PlayerMoveEnabled = value;
			}
		}
	}
	public bool m_DeleteAllBulletFlag;
	public static bool DeleteAllBulletFlag{
		get{
			if( Instance ){
				return Instance.m_DeleteAllBulletFlag;
			}
			return false;
		}set{
			if( Instance ){
				Instance.m_DeleteAllBulletFlag = value;
			}
		}
	}
	public bool m_IsPausing;
	public static bool IsPausing{
		get{
			if( Instance ){
				return Instance.m_IsPausing;
			}
			return false;
		}set{
			if( Instance ){
				Instance.m_IsPausing = value;
			}
		}
	}
	public bool m_PauseEnable;
	public static bool PauseEnable{
		get{
			if( Instance ){
				return Instance.m_PauseEnable;
			}
			return false;
		}set{
			if( Instance ){
				Instance.m_PauseEnable = value;
			}
		}
	}

	/// <summary>
	/// Refreshes the inset bounds from the outer ones, using the same offsets as Awake.
	/// </summary>
	void updateMyField(){
		myTopField = topField - 0.2f;
		myBottomField = bottomField + 0.2f;
		myLeftField = leftField + 0.15f;
		myRightField = rightField - 0.15f;
	}

	/// <summary>
	/// Scales player x by (field width - window width) / field width, which is the main camera's x,
	/// then spans half the window width each way. Example with width 10 and window 7.5: the factor
	/// is 0.25, so player x=4 gives 1, and the borders become -2.75 and 4.75.
	/// </summary>
	void updateEBBorder(){
		float playerpos = STGManager.PlayerPosition.x * ((rightField-leftField - STGManager.STGScreenSizeX) / (rightField-leftField));
		EBLeftBorder = (playerpos) - STGScreenSizeX * 0.5f;
		EBRightBorder = (playerpos) + STGScreenSizeX * 0.5f;
	}

	/*
	 ********************************************
	 * Private Functions 
	 ********************************************/
	void Awake(){
		// Must run before any static call. ThisObject, set just below, is the target of the
		// SetSTGFrame tweens.
		Instance = this;
		Time.timeScale = 1f;
		ThisObject = gameObject;
		topField = 5f;
		bottomField = -5f;
		leftField = -5f;
		rightField = 5f;
		myTopField = topField - 0.2f;
		myBottomField = bottomField + 0.2f;
		myLeftField = leftField + 0.15f;
		myRightField = rightField - 0.15f;
		STGScreenSizeX = 7.5f;
		STGScreenPosX = 0f;
		STGCC = STGCamera.GetComponent<Camera_Controller>();
		OutFrameCC = OutFrameCamera.GetComponent<Camera_Controller>();
		// Fresh parent objects are created each time a manager wakes, and their references go into
		// the static fields.
		PlayerBulletParent = new GameObject("PlayerBulletParent");
		EnemyParent = new GameObject("EnemyParent");
		ParticleParent = new GameObject("ParticleParent");
		IsSTGLoadFinish = false;
		// Starts a new run with no continue used and a zero score.
		GameMaster.IsContinued = false;
		GameMaster.STG_Score = 0;
	}

	// Use this for initialization
	void Start () {
		// Makes the foreground black mask fully opaque, so the view stays hidden until Start_STG
		// fades it out.
		updateFBAlpha(1f);
	}

	/// <summary>
	/// Each pool builder is stepped with MoveNext in a tight loop. Once more than 0.01 s of real
	/// time has passed since the last yield, it yields a frame and restarts the timer, so loading
	/// spreads over frames instead of stalling one. The timer carries across builders, and real
	/// time keeps the budget independent of timeScale.
	/// </summary>
	IEnumerator STGLoad(){
		float time = Time.realtimeSinceStartup;

		LoadThread = BulletFactory.MakeShotAPool();
		while(LoadThread.MoveNext()){if( Time.realtimeSinceStartup - time > 0.01f){yield return 0; time = Time.realtimeSinceStartup;}}
		LoadThread = ItemFactory.MakeItemPool();
		while(LoadThread.MoveNext()){if( Time.realtimeSinceStartup - time > 0.01f){yield return 0; time = Time.realtimeSinceStartup;}}
		LoadThread = ParticleFactory.MakeParticlePool();
		while(LoadThread.MoveNext()){if( Time.realtimeSinceStartup - time > 0.01f){yield return 0; time = Time.realtimeSinceStartup;}}
		LoadThread = CounterFactory.MakeCounterPool();
		while(LoadThread.MoveNext()){if( Time.realtimeSinceStartup - time > 0.01f){yield return 0; time = Time.realtimeSinceStartup;}}

		// Enemy pools 0, 1 and 2 are built one after another with the same time slicing.
		LoadThread = PoolEnemyFactory.getCreateObjectPoolThread(0);
		while(LoadThread.MoveNext()){if( Time.realtimeSinceStartup - time > 0.01f){yield return 0; time = Time.realtimeSinceStartup;}}
		LoadThread = PoolEnemyFactory.getCreateObjectPoolThread(1);
		while(LoadThread.MoveNext()){if( Time.realtimeSinceStartup - time > 0.01f){yield return 0; time = Time.realtimeSinceStartup;}}
		LoadThread = PoolEnemyFactory.getCreateObjectPoolThread(2);
		while(LoadThread.MoveNext()){if( Time.realtimeSinceStartup - time > 0.01f){yield return 0; time = Time.realtimeSinceStartup;}}

		System.Collections.IEnumerator[] ObjectPoolLoadAry = InstanceManager.getAllCreateObjectPoolThread();
		foreach(System.Collections.IEnumerator IE in ObjectPoolLoadAry){
			LoadThread = IE;
			while(LoadThread.MoveNext()){if( Time.realtimeSinceStartup - time > 0.01f){yield return 0; time = Time.realtimeSinceStartup;}}
		}

		string StageSceneName=null;
		// Maps the stage number to its scene name; 9 selects the debug stage.
		switch(GameMaster.NowStage) {
			case 1:
				StageSceneName = "Stage1";
				break;
			case 2:
				StageSceneName = "Stage2";
				break;
			case 3:
				StageSceneName = "Stage3";
				break;
			case 4:
				StageSceneName = "Stage4";
				break;
			case 5:
				StageSceneName = "Stage5";
				break;
				
			case 9:
				StageSceneName = "DebugStage";
				break;
		}
		
		// The stage scene is added on top of the already loaded main scene, and the coroutine
		// waits until it has finished loading.
		AsyncOperation async = Application.LoadLevelAdditiveAsync(StageSceneName);
		yield return async;

		IsSTGLoadFinish = true;

		// Spawning the player and opening the frame happen only after pools and stage exist.
		Start_STG();
	}

	/// <summary>
	/// Entry point that SceneLoader calls once the main scene is loaded.
	/// </summary>
	public void STG_Init(){
		StartCoroutine("STGLoad");
	}

	void Start_STG(){
		// Fades the foreground black out over 0.5 s in scaled time; the fade's completion callback
		// clears TransSceneYierdStop.
		TransForeBlackAlpha(0f,0.5f,false);

		GameObject obj = Instantiate(PlayerUnitPrefabs[(int)GameMaster.playerUnitID]) as GameObject;
		BasePlayercmp = obj.GetComponent<BasePlayerUnit>();
		// Without a UI manager, the frame is not opened, and the OPEN tween's EnableInput is what
		// turns input on in this code.
		GameObject UIobj = GameObject.FindWithTag("UIManager");
		if(UIobj != null){
			UIMgr = UIobj.GetComponent<UIManager>();
			UIMgr.SetPlayerProperty(BasePlayercmp);
			SetSTGFrame( eSTGFrameStatus.OPEN );
		}
	}

	// Update is called once per frame
	void Update () {
		// The player is looked up by tag every frame, because it can be destroyed and re-created
		// on revive.
		Player = GameObject.FindWithTag("Player");
		if(Player){
			PlayerPosition = Player.transform.position;
		}
		// Runs after the position cache, so the borders use this frame's player position.
		updateMyField();
		updateEBBorder();
	}

	void LateUpdate(){
		// Runs in LateUpdate so the camera follows the player after this frame's Update movement.
		updateMainCameraPosition();
	}

	/// <summary>
	/// Waits one second of scaled time, then hands over to the lose pause.
	/// </summary>
	public static void PlayerIsDead(){
		if(Instance){
			Instance.StartCoroutine("PlayerDeadThread");
		}
	}

	IEnumerator PlayerDeadThread(){
		yield return new WaitForSeconds(1f);
		PauseManager.StartLosePause();
	}

	/// <summary>
	/// Marks the run as continued, which blocks clear-progress saving and selects the bad ending.
	/// It then spawns a new player unit, rebinds the UI to it and tells ScoreManager, which handles
	/// the continue penalty, then clears bullets and keeps the delete flag raised for 1.5 s.
	/// </summary>
	public static void RevivePlayer(){
		if(Instance){
			GameMaster.IsContinued = true;
			GameObject obj = Instantiate(Instance.PlayerUnitPrefabs[(int)GameMaster.playerUnitID]) as GameObject;
			BasePlayercmp = obj.GetComponent<BasePlayerUnit>();
			Instance.UIMgr.SetPlayerProperty(BasePlayercmp);

			ScoreManager.Continue();

			DeleteAllBulletTime( 1.5f );
		}
	}

	/// <summary>
	/// Uses the same factor as updateEBBorder. With width 10 and window 7.5, a player at x=5 puts
	/// the camera at 1.25, so the window's right edge, 1.25 + 3.75, lands exactly on the field
	/// edge.
	/// </summary>
	void updateMainCameraPosition(){
		GameObject playerobj = GameObject.FindWithTag("Player");
		if( playerobj != null){
			Vector3 pos = MainCamera.transform.localPosition;
			pos.x = playerobj.transform.position.x * ((rightField-leftField-STGScreenSizeX)/(rightField-leftField));
			MainCamera.transform.localPosition = pos;
		}
	}

	#region EnemyControl
	/*ScoreManagerへのメッセージディスパッチ*/
	public static void EnemyDestroy(GameObject obj, int Score) {
		ScoreManager.EnemyDestroy(obj,Score);
	}

	public enum eEDamageType{
		SHOT1,
		SHOT1_CHARGE,
		SHOT2,
		SHOT2_CHARGE,
		BOMB_1,
		BOMB_2,
		
		DEFAULT
	};
	#endregion

	#region STGFrame Control
	public enum eSTGFrameStatus{
		SPREAD,
		DEFAULT,
		OPEN,
		CLOSE
	};
	/// <summary>
	/// SPREAD and DEFAULT tween the window width from its current value to 10 or 7.5 through
	/// SetSTGFrameValue. OPEN and CLOSE tween the shutter between 3.76 and 0 through
	/// SetShutterLocalPosiiton. Each tween lasts 0.5 s and targets ThisObject, so the callback
	/// names must match methods on this component.
	/// </summary>
	public static void SetSTGFrame(eSTGFrameStatus e){
		if(e == eSTGFrameStatus.SPREAD){
			iTween.ValueTo(ThisObject,iTween.Hash(
				"from",STGScreenSizeX,
				"to",10f,
				"time",0.5f,
				"onupdate","SetSTGFrameValue",
				"easetype",iTween.EaseType.easeInOutSine
			));
		}else if(e == eSTGFrameStatus.DEFAULT){
			iTween.ValueTo(ThisObject,iTween.Hash(
				"from",STGScreenSizeX,
				"to",7.5f,
				"time",0.5f,
				"onupdate","SetSTGFrameValue",
				"easetype",iTween.EaseType.easeInOutSine
			));
		}else if(e == eSTGFrameStatus.OPEN){
			// Input is enabled only when the opening tween completes, so the player cannot act
			// while the shutter is still moving.
			iTween.ValueTo(ThisObject,iTween.Hash(
				"from",3.76f,
				"to",0f,
				"time",0.5f,
				"onupdate","SetShutterLocalPosiiton",
				"easetype",iTween.EaseType.easeInOutSine,
				"oncomplete","EnableInput"
			));
		}else if(e == eSTGFrameStatus.CLOSE){
			// Input is cut immediately, before the closing tween starts.
			Instance.DisenableInput();
			iTween.ValueTo(ThisObject,iTween.Hash(
				"from",0f,
				"to",3.76f,
				"time",0.5f,
				"onupdate","SetShutterLocalPosiiton",
				"easetype",iTween.EaseType.easeInOutSine
			));
		}
	}
	/// <summary>
	/// Static handle to the manager's GameObject, so the static SetSTGFrame has a tween target.
	/// </summary>
	static GameObject ThisObject;
	/// <summary>
	/// Maps width to a step of 0 at 7.5 and 1 at 10. Viewport x moves from 0.2 to 0.125 and partial
	/// width from 0.6 to 0.75; at 8.75 the step is 0.5, giving 0.1625 and 0.675. The list is walked
	/// backwards so destroyed controllers can be removed without skipping entries.
	/// </summary>
	void SetSTGFrameValue(float val){
		STGScreenSizeX = val;
		float backgroundstep = ((val-7.5f)/2.5f);
		float ViewPortX = -0.075f*backgroundstep + 0.2f;
		float PartialSTGWidth = (0.75f-0.6f)*backgroundstep + 0.6f;
		
		for(int i = ViewportControllerList.Count - 1; i >= 0; --i){
			if(ViewportControllerList[i]){
				ViewportControllerList[i].SetViewPortX(ViewPortX,PartialSTGWidth);
			}else{
				ViewportControllerList.RemoveAt(i);
			}
		}
	}

	void SetShutterLocalPosiiton(float val){
		UIManager.SetShutterValue(val);
	}

	void EnableInput(){
		m_PlayerFireEnabled = true;
		m_PlayerMoveEnabled = true;
		m_PauseEnable = true;
	}

	void DisenableInput(){
		m_PauseEnable = false;
		m_PlayerFireEnabled = false;
		m_PlayerMoveEnabled = false;
	}
	#endregion

	/// <summary>
	/// Calls DeleteBullet(true) on every pooled shot in BulletFactory.ShotAList.
	/// </summary>
	public static void DeleteAllBullet(){
		foreach(ShotA shot in BulletFactory.ShotAList){
			shot.DeleteBullet(true);
		}
	}

	/// <summary>
	/// Seconds left in the current bullet-delete window; 0 when none is running.
	/// </summary>
	private float dabtRemainingTime;
	/// <summary>
	/// Always clears bullets at once, but restarts the timed window only if the request is longer
	/// than what remains. Example: with 1.0 s left, a 1.5 s request restarts the window at 1.5,
	/// while a 0.5 s request only does the immediate clear.
	/// </summary>
	public static void DeleteAllBulletTime( float time ){
		if(Instance){
			DeleteAllBullet();
			if(time > Instance.dabtRemainingTime){
				DeleteAllBulletFlag = true;
				Instance.StopCoroutine("DABTthread");
				Instance.StartCoroutine("DABTthread",time);
			}
		}
	}

	/// <summary>
	/// Counts down by GameMaster.dt each frame, then lowers DeleteAllBulletFlag.
	/// </summary>
	IEnumerator DABTthread(float time){
		dabtRemainingTime = time;
		while(dabtRemainingTime > 0){
			dabtRemainingTime -= GameMaster.dt;
			yield return null;
		}
		dabtRemainingTime = 0;
		DeleteAllBulletFlag = false;
	}

	/// <summary>
	/// Children are copied to a list first, so Delete handlers that reparent or destroy objects do
	/// not disturb the transform enumeration. Inactive, pooled objects are skipped.
	/// </summary>
	public static void DeleteAllEnemy(){
		List<GameObject> objectList = new List<GameObject>();
		foreach(Transform child in STGManager.EnemyParent.transform){
			objectList.Add(child.gameObject);
		}
		foreach(GameObject obj in objectList){
			if(obj.activeInHierarchy){
				obj.SendMessage("Delete");
			}
		}
	}

	/// <summary>
	/// Shakes the in-frame and out-of-frame cameras identically; it needs Awake to have cached both
	/// controllers.
	/// </summary>
	public static void ShakeCamera(float x, float y, float time, ShakeOrder.easeType et, bool IsStatic=true){
		STGCC.ShakeCamera(x,y,time,et,IsStatic);
		OutFrameCC.ShakeCamera(x,y,time,et,IsStatic);
	}


	[SerializeField] private SpriteRenderer BackGroundBlackMaskSRer;
	[SerializeField] private SpriteRenderer ForeGroundBlackMaskSRer;
	[SerializeField] private SpriteRenderer ForeGroundWhiteMaskSRer;
	/// <summary>
	/// Tweens the background mask's alpha from its current value, so repeated calls continue
	/// smoothly.
	/// </summary>
	public static void TransBackBlackAlpha(float value, float time){
		if( Instance ){
			iTween.ValueTo(Instance.gameObject,iTween.Hash(
				"from",Instance.BackGroundBlackMaskSRer.color.a,
				"to",value,
				"time",time,
				"onupdate","updateBBAlpha"
			));
		}
	}
	void updateBBAlpha(float val){
		Color c = BackGroundBlackMaskSRer.color;
		c.a = val;
		BackGroundBlackMaskSRer.color = c;
	}

	/// <summary>
	/// Its completion callback clears TransSceneYierdStop, which the scene-change coroutines wait
	/// on. Passing true lets the fade run while timeScale is 0, for example during a pause.
	/// </summary>
	public void TransForeBlackAlpha(float value, float time, bool IgnoreTimeScale=true){
		iTween.ValueTo(Instance.gameObject,iTween.Hash(
			"from",Instance.ForeGroundBlackMaskSRer.color.a,
			"to",value,
			"time",time,
			"onupdate","updateFBAlpha",
			"ignoretimescale",IgnoreTimeScale,
			"oncomplete","TransSceneEnable"
		));
	}

	/// <summary>
	/// True while a scene change is waiting for its fade-out to finish.
	/// </summary>
	bool TransSceneYierdStop = true;
	void TransSceneEnable(){
		TransSceneYierdStop = false;
	}

	void updateFBAlpha(float val){
		Color c = ForeGroundBlackMaskSRer.color;
		c.a = val;
		ForeGroundBlackMaskSRer.color = c;
	}

	/// <summary>
	/// Tweens the burn effect's strength from its current value to val over time seconds.
	/// </summary>
	public static void ChangeBurnStrength(float time, float val){
		if(Instance){
			iTween.ValueTo(Instance.gameObject,iTween.Hash(
				"from",Instance.BurnColorEffector.strength,
				"to",val,
				"time",time,
				"onupdate","UpdateBurnStrength"
			));
		}
	}
	void UpdateBurnStrength(float val){
		BurnColorEffector.strength = val;
	}
	#region ViewportController control
	private List<ViewportController> ViewportControllerList = new List<ViewportController>();
	/// <summary>
	/// Registered controllers receive viewport changes during frame-width tweens; destroyed ones
	/// are pruned lazily in SetSTGFrameValue.
	/// </summary>
	public static void AddViewportController(ViewportController VC){
		if(Instance){
			Instance.ViewportControllerList.Add(VC);
		}
	}
	#endregion
	

	#region StageClear
	/// <summary>
	/// Practice mode, and stage 3 in the trial build, close the frame and return to the title. In
	/// performance mode, stage 5 leads to the all-clear ending; any other stage records progress
	/// and loads the next one.
	/// </summary>
	public static void StageClear(){
		if(Instance){
			if(GameMaster.GameMode == GameMaster.eGameMode.Practice){
				Instance.StartCoroutine( Instance.practiceEndThread() );
			}else if(GameMaster.GameMode == GameMaster.eGameMode.Performance){
				if(GameMaster.IsTrialVersion && GameMaster.NowStage == 3){
					Instance.StartCoroutine( Instance.practiceEndThread() );
				}else if(GameMaster.NowStage == 5){
					Instance.StartCoroutine( Instance.AllClearThread() );
				}else{
					updateClearedStageNum();
					Instance.StartCoroutine( Instance.NextStageLoadThread() );
				}
			}
		}
	}
	/// <summary>
	/// Skipped after a continue. It keeps the highest stage cleared per player ID and difficulty,
	/// saving only when the value rises. Example: stored 2, clearing stage 3 stores 3 and saves;
	/// clearing stage 2 again changes nothing.
	/// </summary>
	static void updateClearedStageNum(){
		if(!GameMaster.IsContinued){
			switch(GameMaster.playerUnitID){
			case GameMaster.ePlayerID.Reimu:
				switch(GameMaster.GameDifficulty){
				case GameMaster.eDifficulty.Easy:
					if(GameMaster.saveData.ClearStageNum_1E < GameMaster.NowStage){
						GameMaster.saveData.ClearStageNum_1E = GameMaster.NowStage;
						GameMaster.saveData.save();
					}
					break;
				case GameMaster.eDifficulty.Normal:
					if(GameMaster.saveData.ClearStageNum_1N < GameMaster.NowStage){
						GameMaster.saveData.ClearStageNum_1N = GameMaster.NowStage;
						GameMaster.saveData.save();
					}
					break;
				case GameMaster.eDifficulty.Hard:
					if(GameMaster.saveData.ClearStageNum_1H < GameMaster.NowStage){
						GameMaster.saveData.ClearStageNum_1H = GameMaster.NowStage;
						GameMaster.saveData.save();
					}
					break;
				}
				break;
			case GameMaster.ePlayerID.Marisa:
				switch(GameMaster.GameDifficulty){
				case GameMaster.eDifficulty.Easy:
					if(GameMaster.saveData.ClearStageNum_2E < GameMaster.NowStage){
						GameMaster.saveData.ClearStageNum_2E = GameMaster.NowStage;
						GameMaster.saveData.save();
					}
					break;
				case GameMaster.eDifficulty.Normal:
					if(GameMaster.saveData.ClearStageNum_2N < GameMaster.NowStage){
						GameMaster.saveData.ClearStageNum_2N = GameMaster.NowStage;
						GameMaster.saveData.save();
					}
					break;
				case GameMaster.eDifficulty.Hard:
					if(GameMaster.saveData.ClearStageNum_2H < GameMaster.NowStage){
						GameMaster.saveData.ClearStageNum_2H = GameMaster.NowStage;
						GameMaster.saveData.save();
					}
					break;
				}
				break;
			}
		}
	}

	IEnumerator practiceEndThread(){
		SetSTGFrame( eSTGFrameStatus.CLOSE );
		// The 0.8 s wait outlasts the 0.5 s shutter close before the title fade begins.
		yield return new WaitForSeconds(0.8f);
		LoadTitle();
	}


	/// <summary>
	/// Freezes input, then waits out the 3 s white-out before loading the ending.
	/// </summary>
	IEnumerator AllClearThread(){
		PlayerFireEnabled = false;
		PlayerMoveEnabled = false;
		PauseEnable = false;

		StartCoroutine(WhiteOutThread());
		yield return new WaitForSeconds(3f);
		LoadEnding();
	}

	/// <summary>
	/// Raises the white mask's alpha as elapsed/3, advancing by GameMaster.dt each frame. It then
	/// sets full white, so the mask ends opaque whatever the last step was.
	/// </summary>
	IEnumerator WhiteOutThread(){
		float time = 0;
		Color c = new Color(1,1,1,0);
		while(time < 3f){
			c.a = time/3f;
			ForeGroundWhiteMaskSRer.color = c;
			time += GameMaster.dt;
			yield return null;
		}
		ForeGroundWhiteMaskSRer.color = Color.white;
	}

	/// <summary>
	/// Stores the final score as an all-clear result. The ending is chosen by player ID and by
	/// whether a continue was used.
	/// </summary>
	void LoadEnding(){
		GameMaster.STG_Score = ScoreManager.CurrentScore;
		GameMaster.STG_Result = GameMaster.ScoreData.eResult.ALL;

		switch(GameMaster.playerUnitID){
		case GameMaster.ePlayerID.Reimu:
			if(!GameMaster.IsContinued){
				StartCoroutine(EndingLoadThread("Ending1-True"));
			}else{
				StartCoroutine(EndingLoadThread("Ending1-Bad"));
			}
			break;
		case GameMaster.ePlayerID.Marisa:
			if(!GameMaster.IsContinued){
				StartCoroutine(EndingLoadThread("Ending2-True"));
			}else{
				StartCoroutine(EndingLoadThread("Ending2-Bad"));
			}
			break;
		}
	}
	#endregion


	public static void LoadTitle(){
		if(Instance){
			Instance.StartCoroutine( Instance.TitleBackLoadThread() );
		}
	}

	public static void ReloadSTG(){
		if(Instance){
			Instance.StartCoroutine( Instance.STGReloadThread() );
		}
	}

	public static void LoadNameEntry(){
		if(Instance){
			GameMaster.STG_Score = ScoreManager.CurrentScore;
			// The stage reached becomes the result recorded for name entry.
			GameMaster.STG_Result = int2eRe(GameMaster.NowStage);
			Instance.StartCoroutine( Instance.NameEntryLoadThread() );
		}
	}
	/// <summary>
	/// Any value outside 1 to 5 maps to STAGE1.
	/// </summary>
	static GameMaster.ScoreData.eResult int2eRe(int val){
		GameMaster.ScoreData.eResult ret;
		switch(val){
		case 1:
			ret = GameMaster.ScoreData.eResult.STAGE1;
			break;
		case 2:
			ret = GameMaster.ScoreData.eResult.STAGE2;
			break;
		case 3:
			ret = GameMaster.ScoreData.eResult.STAGE3;
			break;
		case 4:
			ret = GameMaster.ScoreData.eResult.STAGE4;
			break;
		case 5:
			ret = GameMaster.ScoreData.eResult.STAGE5;
			break;
		default:
			ret = GameMaster.ScoreData.eResult.STAGE1;
			break;
		}
		return ret;
	}


	/// <summary>
	/// Closes the frame and loads the next stage additively with activation held. After 1 s, once
	/// the shutter has closed, it destroys the old stage root by tag before releasing the new
	/// scene, so the tag search cannot hit the new stage. It then reopens the frame, which
	/// re-enables input.
	/// </summary>
	IEnumerator NextStageLoadThread(){
		SetSTGFrame( eSTGFrameStatus.CLOSE );
		GameMaster.NowStage++;

		string stage = "stage" + GameMaster.NowStage.ToString();
		AsyncOperation async = Application.LoadLevelAdditiveAsync(stage);
		// With activation off, the scene loads in the background but is not added until this is
		// set back to true.
		async.allowSceneActivation = false;
		async.priority = 0;

		yield return new WaitForSeconds(1f);

		GameObject StageObj = GameObject.FindWithTag("StageObjects");
		if(StageObj){
			Destroy(StageObj);
		}
		
		async.allowSceneActivation = true;

		yield return async;

		SetSTGFrame( eSTGFrameStatus.OPEN );
	}

	/// <summary>
	/// Raises the wait flag, fades to black ignoring timeScale, and starts a full, non-additive
	/// load with activation held. It then polls each frame until the fade's completion callback
	/// clears the flag before letting the scene activate.
	/// </summary>
	IEnumerator TitleBackLoadThread(){
		TransSceneYierdStop = true;

		TransForeBlackAlpha(1f, 0.3f, true);
		AsyncOperation async = Application.LoadLevelAsync("TitleLoadScene");
		async.allowSceneActivation = false;
		async.priority = 0;

		yield return null;

		while(TransSceneYierdStop){
			yield return null;
		}

		async.allowSceneActivation = true;

		yield return async;
	}

	/// <summary>
	/// Same fade-then-activate pattern as TitleBackLoadThread, reloading the shooting loader scene
	/// to restart the session.
	/// </summary>
	IEnumerator STGReloadThread(){
		TransSceneYierdStop = true;
		
		TransForeBlackAlpha(1f, 0.3f, true);
		AsyncOperation async = Application.LoadLevelAsync("STGLoadScene");
		async.allowSceneActivation = false;
		async.priority = 0;
		
		yield return null;
		
		while(TransSceneYierdStop){
			yield return null;
		}

		async.allowSceneActivation = true;

		yield return async;
	}

	/// <summary>
	/// Same fade-then-activate pattern, with a 0.2 s fade into the name-entry scene.
	/// </summary>
	IEnumerator NameEntryLoadThread(){
		TransSceneYierdStop = true;

		TransForeBlackAlpha(1f, 0.2f, true);
		AsyncOperation async = Application.LoadLevelAsync("NameEntry");
		async.allowSceneActivation = false;
		async.priority = 0;
		
		yield return null;
		
		while(TransSceneYierdStop){
			yield return null;
		}

		async.allowSceneActivation = true;

		yield return async;
	}

	/// <summary>
	/// Same fade-then-activate pattern, but the fade uses scaled time, since the ending follows
	/// normal play rather than a pause.
	/// </summary>
	IEnumerator EndingLoadThread(string SceneName){
		TransSceneYierdStop = true;

		TransForeBlackAlpha(1f, 0.2f, false);
		AsyncOperation async = Application.LoadLevelAsync(SceneName);
		async.allowSceneActivation = false;
		async.priority = 0;
		
		yield return null;
		
		while(TransSceneYierdStop){
			yield return null;
		}

		async.allowSceneActivation = true;

		yield return async;
	}

}
