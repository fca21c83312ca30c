/*
 * Holds the single persistent game object that scenes reach through static members: per-frame
 * timing values, the chosen mode, player and result, and accessors for the instance's save,
 * config, effect and score data. Awake removes duplicates, keeps the survivor across scene loads
 * and creates fresh save and score objects, and Start then loads each from file, writing defaults
 * when loading fails. Setting the config's graphics quality rewrites the effect options through
 * the instance. The first quit request is cancelled so the small window is restored before
 * quitting.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GameMaster : SingletonMonoBehaviour<GameMaster> {



	//unity Inspector
	[SerializeField] private SaveData m_saveData;

	[SerializeField] private GameConfig m_gameConfig = new GameConfig();
	[SerializeField] private EffectOption m_effectOption = new EffectOption();
	
	[SerializeField] private ScoreData m_scoreData;

	/// <summary>
	/// Game-time delta copied from Time.deltaTime each frame; Awake caps Time.maximumDeltaTime at
	/// 1/60, so it stays at or below about 0.0167 and game time slows rather than jumps when frames
	/// run long.
	/// </summary>
	public static float dt;
	/// <summary>
	/// Constant 1/60 (about 0.0167), rewritten every frame no matter how long the frame actually
	/// took.
	/// </summary>
	public static float Absdt;
	public static long n;
	public static float NowFrameTime;
	public static float OuterFrameTime;
	public static float AbsoluteTime;
	/// <summary>
	/// Real seconds since the previous Update, taken from realtimeSinceStartup and so unaffected by
	/// timeScale or the delta cap; on the first Update it equals the whole time since startup
	/// because the previous reading starts at 0.
	/// </summary>
	public static float Realdt;
	private static float BeforeRealTime;
	/// <summary>
	/// Built from OuterFrameTime, which equals AbsoluteTime, so it always carries the same value as
	/// Realdt.
	/// </summary>
	public static float OFdt;
	private static float BeforeOFTime;
	public static float testtime;

	public static int NowStage;

	public static eGameMode    GameMode;
	public static ePlayerID    playerUnitID;
	public static bool IsContinued;
	public static int  STG_Score;
	public static ScoreData.eResult STG_Result;



	private Xorshift m_Random = new Xorshift();

	//----------------------------------------------------------------------

	public GameMaster(){
	}

	//プロパティ
	public static SaveData saveData {
		// Returns null when no live instance exists, which a destroyed Unity object also counts as
		// through its bool conversion; the other static accessors use the same guard.
		get {
			if(SingletonMonoBehaviour<GameMaster>.Instance) {
				return (SingletonMonoBehaviour<GameMaster>.Instance).m_saveData;
			} else {
				return null;
			}
		}
	}

	//プロパティ
	public static GameConfig gameConfig {
		get {
			if(SingletonMonoBehaviour<GameMaster>.Instance) {
				return (SingletonMonoBehaviour<GameMaster>.Instance).m_gameConfig;
			} else {
				return null;
			}
		}
	}

	/// <summary>
	/// Applies a fixed preset: BossRedVapor and BossSpellBlueAura stay on at every level, MEDIUM
	/// adds the spell bloom over LOW, and HIGH also turns on red aura, black aura and distortion.
	/// Any other value leaves the options unchanged. It dereferences effectOption, so it needs a
	/// live instance.
	/// </summary>
	public static void SetGraphicsQuality(eGraphicsQuality qua){
		switch(qua){
			case eGraphicsQuality.LOW:
				effectOption.PlayerSpellEffectBloom = false;
				effectOption.BossRedVapor = true;
				effectOption.BossRedAura  = false;
				effectOption.BossSpellBlueAura = true;
				effectOption.BossBlackAura = false;
				effectOption.BossDistortion = false;
			break;
			case eGraphicsQuality.MEDIUM:
				effectOption.PlayerSpellEffectBloom = true;
				effectOption.BossRedVapor = true;
				effectOption.BossRedAura  = false;
				effectOption.BossSpellBlueAura = true;
				effectOption.BossBlackAura = false;
				effectOption.BossDistortion = false;
			break;
			case eGraphicsQuality.HIGH:
				effectOption.PlayerSpellEffectBloom = true;
				effectOption.BossRedVapor = true;
				effectOption.BossRedAura  = true;
				effectOption.BossSpellBlueAura = true;
				effectOption.BossBlackAura = true;
				effectOption.BossDistortion = true;
			break;
			default:
			break;
		}
	}

	//プロパティ
	public static EffectOption effectOption {
		get {
			if(SingletonMonoBehaviour<GameMaster>.Instance) {
				return (SingletonMonoBehaviour<GameMaster>.Instance).m_effectOption;
			} else {
				return null;
			}
		}
	}

	//プロパティ
	public static ScoreData scoreData {
		get {
			if(SingletonMonoBehaviour<GameMaster>.Instance) {
				return (SingletonMonoBehaviour<GameMaster>.Instance).m_scoreData;
			} else {
				return null;
			}
		}
	}

	/// <summary>
	/// Draws from the instance's Xorshift generator, so all callers share one sequence; without an
	/// instance it returns 0 instead of a random value.
	/// </summary>
	public static float RandomRangef(float min, float max){
		if(SingletonMonoBehaviour<GameMaster>.Instance) {
			return (SingletonMonoBehaviour<GameMaster>.Instance).m_Random.getfRange(min,max);
		}
		return 0;
	}

	public static int RandomRangei(int min, int max){
		if(SingletonMonoBehaviour<GameMaster>.Instance) {
			return (SingletonMonoBehaviour<GameMaster>.Instance).m_Random.getiRange(min,max);
		}
		return 0;
	}

	public static eDifficulty GameDifficulty;

	public bool isTrialVersion=false;
	public static bool IsTrialVersion {
		get {
			if(SingletonMonoBehaviour<GameMaster>.Instance) {
				return (SingletonMonoBehaviour<GameMaster>.Instance).isTrialVersion;
			} else {
				return false;
			}
		}
	}


	public bool isDebugMode=false;

	/// <summary>
	/// A copy that is not the registered Instance destroys its own GameObject and stops here, so
	/// the setup below runs only for the registered one.
	/// </summary>
	void Awake () {
		if(this != SingletonMonoBehaviour<GameMaster>.Instance){
			Destroy(this.gameObject);
			Debug.LogWarning("An instance of type is not Equal");
			return;
		}
		DontDestroyOnLoad(this.gameObject);

		Screen.SetResolution(150,190,false);
		Application.targetFrameRate = 60;
		// Goes through the setter, which calls SetGraphicsQuality and applies the MEDIUM preset;
		// this works because the check above has confirmed this object is the instance. Start's
		// config load can replace the value.
		gameConfig.GraphicsQuality = eGraphicsQuality.MEDIUM;
		
		Time.maximumDeltaTime = 1f/60f;
		
		Time.timeScale = 1f;

		allowQuitting = false;

		// Replaces whatever these fields held with fresh objects; Start fills them from files, so
		// it has to run after this.
		m_saveData = new SaveData();
		m_scoreData = new ScoreData();	
	}
	// Use this for initialization
	void Start () {
		// Each load reads its file or, when that fails, writes defaults back, so the files exist
		// after the first run.
		saveData.load();
		gameConfig.load();
		scoreData.load();

		dt = 0f;
		Absdt = 1f / 60f;
		Realdt = 0f;
		OFdt = 0f;
		n = 0;


	}
	// Update is called once per frame
	void Update () {
		AbsoluteTime = Time.realtimeSinceStartup;
		OuterFrameTime = AbsoluteTime;
		NowFrameTime = Time.timeSinceLevelLoad;
		dt = Time.deltaTime;
		Absdt =  (1f / 60f);

		Realdt = AbsoluteTime - BeforeRealTime;
		BeforeRealTime = AbsoluteTime;

		OFdt = OuterFrameTime - BeforeOFTime;
		BeforeOFTime = OuterFrameTime;

		testtime += Time.deltaTime;

		n = n + 1;

		FullScreenChange();
	}

	void FullScreenChange() {
		// F5 toggles full screen in any scene but BootConfig, keeping the current width and height
		// and flipping only the mode stored in the config.
		if (Input.GetKeyDown(KeyCode.F5) && Application.loadedLevelName!="BootConfig") {
			gameConfig.FullScreen = !gameConfig.FullScreen;
			Screen.SetResolution(Screen.width, Screen.height, gameConfig.FullScreen);
		}
	}
	
	/**
	 *	ゲーム終了時に呼ばれるメソッド
	 */
	private void OnApplicationQuit () {
		// The first quit is cancelled and replayed by QuitThread; once it sets allowQuitting, the
		// repeated callback lets the quit through.
		if(!allowQuitting){
			// やめるのキャンセル
			Application.CancelQuit();
			// アプリを終了させるコルーチンスタート
			StartCoroutine(QuitThread());
		}
	}
	
	/**
	 *	ゲームの終了をフック
	 */
	private IEnumerator QuitThread () {
		// ゲーム終了処理
		Screen.SetResolution(150, 190, false);
		// Gives the resolution change one frame before the quit is requested again.
		yield return null;
		
		allowQuitting = true;

		Application.Quit();
	}
	
	//trueでゲーム終了を許可
	private bool allowQuitting;

	private void NextMessage() {
		// SendMessage with default options logs an error for any Boss-tagged object that has no
		// NextStatus method.
		GameObject[] bosses = GameObject.FindGameObjectsWithTag("Boss");
		foreach(GameObject boss in bosses) {
			boss.SendMessage ("NextStatus");
		}
	}

	private void BossDown() {
		
		GameObject[] bosses = GameObject.FindGameObjectsWithTag("Boss");
		foreach(GameObject boss in bosses) {
			boss.SendMessage ("ForceHPChange");
		}
	}



	public enum eGameMode {
		//練習
		Practice=0,
		//本番
		Performance=1,

	}

	public enum ePlayerID {
		//霊夢
		Reimu=0,
		//魔理沙
		Marisa,
	}

	public enum eGraphicsQuality {
		LOW=0,
		MEDIUM,
		HIGH,
	}

	public enum eDifficulty {
		Easy=0,
		Normal,
		Hard,
		Lunatic,
	}

	public enum LayerData {
		UI=5,
	}


	[System.Serializable]
	public class SaveData {

		public void load () {
			Dictionary<string, int> parameters = new Dictionary<string, int>();
			// When FileLoader.Load reports failure, defaults are set and written out at once.
			// Values come back as ints and Convert.ToBoolean turns any nonzero value into true; a
			// file lacking one of these keys makes the indexer throw KeyNotFoundException.
			if(FileLoader.Load("sav", parameters)) {
				NoContinueClearFlag = Convert.ToBoolean(parameters["NoContinueClearFlag"]);
				
				ClearFlag_1E = Convert.ToBoolean(parameters["ClearFlag_1E"]);
				ClearFlag_1N = Convert.ToBoolean(parameters["ClearFlag_1N"]);
				ClearFlag_1H = Convert.ToBoolean(parameters["ClearFlag_1H"]);
				ClearFlag_2E = Convert.ToBoolean(parameters["ClearFlag_2E"]);
				ClearFlag_2N = Convert.ToBoolean(parameters["ClearFlag_2N"]);
				ClearFlag_2H = Convert.ToBoolean(parameters["ClearFlag_2H"]);

				ClearStageNum_1E = parameters["ClearStageNum_1E"];
				ClearStageNum_1N = parameters["ClearStageNum_1N"];
				ClearStageNum_1H = parameters["ClearStageNum_1H"];
				ClearStageNum_2E = parameters["ClearStageNum_2E"];
				ClearStageNum_2N = parameters["ClearStageNum_2N"];
				ClearStageNum_2H = parameters["ClearStageNum_2H"];

			} else {
				initDefault();
				save();
			}
		}
		
		/// <summary>
		/// Booleans are stored as 1 or 0 because the dictionary holds only ints; each key is added
		/// once, since Dictionary.Add throws on a duplicate.
		/// </summary>
		public void save() {
			Dictionary<string, int> parameters = new Dictionary<string, int>();

			int tmp;
			if(NoContinueClearFlag){tmp=1;}else{tmp=0;}
			parameters.Add("NoContinueClearFlag", tmp);

			if(ClearFlag_1E){tmp=1;}else{tmp=0;}
			parameters.Add("ClearFlag_1E", tmp);
			if(ClearFlag_1N){tmp=1;}else{tmp=0;}
			parameters.Add("ClearFlag_1N", tmp);
			if(ClearFlag_1H){tmp=1;}else{tmp=0;}
			parameters.Add("ClearFlag_1H", tmp);
			if(ClearFlag_2E){tmp=1;}else{tmp=0;}
			parameters.Add("ClearFlag_2E", tmp);
			if(ClearFlag_2N){tmp=1;}else{tmp=0;}
			parameters.Add("ClearFlag_2N", tmp);
			if(ClearFlag_2H){tmp=1;}else{tmp=0;}
			parameters.Add("ClearFlag_2H", tmp);

			parameters.Add("ClearStageNum_1E", ClearStageNum_1E);
			parameters.Add("ClearStageNum_1N", ClearStageNum_1N);
			parameters.Add("ClearStageNum_1H", ClearStageNum_1H);
			parameters.Add("ClearStageNum_2E", ClearStageNum_2E);
			parameters.Add("ClearStageNum_2N", ClearStageNum_2N);
			parameters.Add("ClearStageNum_2H", ClearStageNum_2H);


			FileLoader.Save("sav", parameters);
		}
		
		private void initDefault() {

			NoContinueClearFlag = false;
			ClearFlag_1E= false;
			ClearFlag_1N= false;
			ClearFlag_1H= false;
			ClearFlag_2E= false;
			ClearFlag_2N= false;
			ClearFlag_2H= false;

			ClearStageNum_1E = 0;
			ClearStageNum_1N = 0;
			ClearStageNum_1H = 0;
			ClearStageNum_2E = 0;
			ClearStageNum_2N = 0;
			ClearStageNum_2H = 0;

		}

		public bool NoContinueClearFlag;

		public bool ClearFlag_1E;
		public bool ClearFlag_1N;
		public bool ClearFlag_1H;
		public bool ClearFlag_2E;
		public bool ClearFlag_2N;
		public bool ClearFlag_2H;

		public int ClearStageNum_1E;
		public int ClearStageNum_1N;
		public int ClearStageNum_1H;
		public int ClearStageNum_2E;
		public int ClearStageNum_2N;
		public int ClearStageNum_2H;
		
		//保存するスコアスイートの数
		private const int ScoreNum = 20;
	}
	


	[System.Serializable]
	public class GameConfig {

		
		private int musicVolume;
		/// <summary>
		/// Clamps to 0..100 before storing and pushes the fraction to AudioManager; for example 150
		/// is stored as 100 and sent as 1.0, and 80 is sent as 0.8.
		/// </summary>
		public int MusicVolume {
			get {
				
				return musicVolume;
			}
			set {
				int mv;
				if (value > 100) {
					mv = 100;
				}
				else if (value<0) {
					mv = 0;
				}
				else {
					mv=value;	
				}
				musicVolume = mv;
				AudioManager.MusicVolume=(float)mv/100;
			}
		}
		
		
		private int seVolume;
		/// <summary>
		/// Same clamping as MusicVolume, feeding AudioManager.SEVolume; -5 is stored as 0 and sent
		/// as 0.0.
		/// </summary>
		public int SEVolume {
			get {
				return seVolume;
			}
			set {
				int sv;
				if (value > 100) {
					sv = 100;
				}
				else if (value<0) {
					sv = 0;
				}
				else {
					sv=value;	
				}
				seVolume = sv;
				AudioManager.SEVolume=(float)sv/100;
			}
		}
		
		public int ScreenResolution;
		
		
		private bool fullScreen;
		public bool FullScreen {
			get {
				return fullScreen;
			}
			set {
				fullScreen = value;
			}
		}
		
		
		private eGraphicsQuality m_graphicsQuality;
		/// <summary>
		/// Setting it also applies the matching effect preset through
		/// GameMaster.SetGraphicsQuality, so every load or reset updates the effect options too.
		/// </summary>
		public eGraphicsQuality GraphicsQuality{
			get{
				return m_graphicsQuality;}
			set{
				m_graphicsQuality = value;
				GameMaster.SetGraphicsQuality(value);}
		}

		public bool IsInvincible;
		public bool InfinityLife;
		public bool InfinityMagic;
		public bool TrueBossInvariablyComeIn;

		public bool ExOptionEnable {
			get{
				return IsInvincible || InfinityLife || InfinityMagic || TrueBossInvariablyComeIn;
			}
		}

		/// <summary>
		/// Full reset including ScreenResolution; ConfigInit alone leaves the resolution and the
		/// four extra options as they are.
		/// </summary>
		public void init() {
			ScreenResolution = 1;
			ConfigInit();
		}

		//Configメニューから呼ぶ
		public void ConfigInit() {
			MusicVolume = 80;
			SEVolume = 80;
			FullScreen = true;//fasle ではゲームウィンドウが出てこないので
			GraphicsQuality=eGraphicsQuality.MEDIUM;
		}
		public void ExInit() {
			IsInvincible = false;
			InfinityLife = false;
			InfinityMagic = false;
			TrueBossInvariablyComeIn = false;
		}


		public void load() {
			Dictionary<string, int> parameters = new Dictionary<string, int>();
			if(FileLoader.Load("config", parameters)) {
				// Goes through the setters, so loaded volumes are clamped and sent to
				// AudioManager.
				MusicVolume = parameters["MusicVolume"];
				SEVolume = parameters["SEVolume"];
				ScreenResolution = parameters["ScreenResolution"];
				fullScreen = Convert.ToBoolean(parameters["fullScreen"]);

				// A stored value outside 0..2 matches no case and keeps the quality already set.
				switch(parameters["GraphicsQuality"]) {
					case 0:
						GraphicsQuality = eGraphicsQuality.LOW;
					break;
					case 1:
						GraphicsQuality = eGraphicsQuality.MEDIUM;
					break;
					case 2:
						GraphicsQuality = eGraphicsQuality.HIGH;
					break;
				}

				IsInvincible = Convert.ToBoolean(parameters["IsInvincible"]);
				InfinityLife = Convert.ToBoolean(parameters["InfinityLife"]);
				InfinityMagic = Convert.ToBoolean(parameters["InfinityMagic"]);
				TrueBossInvariablyComeIn = Convert.ToBoolean(parameters["TrueBossInvariablyComeIn"]);



			} else {
				init();
				ExInit();
				save();
			}
		}
		
		public void save() {
			Dictionary<string, int> parameters = new Dictionary<string, int>();
			int tmp;
			parameters.Add("MusicVolume", MusicVolume);
			parameters.Add("SEVolume", SEVolume);
			parameters.Add("ScreenResolution", ScreenResolution);
			if(FullScreen){tmp=1;}else{tmp=0;}
			parameters.Add("fullScreen", tmp);

			switch(GraphicsQuality){
				case eGraphicsQuality.LOW:
					tmp=0;
				break;
				case eGraphicsQuality.MEDIUM:
					tmp=1;
				break;
				case eGraphicsQuality.HIGH:
					tmp=2;
				break;
			}
			parameters.Add("GraphicsQuality", tmp);
			if(IsInvincible){tmp=1;}else{tmp=0;}
			parameters.Add("IsInvincible", tmp);
			if(InfinityLife){tmp=1;}else{tmp=0;}
			parameters.Add("InfinityLife", tmp);
			if(InfinityMagic){tmp=1;}else{tmp=0;}
			parameters.Add("InfinityMagic", tmp);
			if(TrueBossInvariablyComeIn){tmp=1;}else{tmp=0;}
			parameters.Add("TrueBossInvariablyComeIn", tmp);

			FileLoader.Save("config", parameters);
		}
	}
	
	
	
	[System.Serializable]
	public class EffectOption {
		public bool  PlayerSpellEffectBloom = true;
		public bool  BossRedVapor = true; 
		public bool  BossRedAura = true;
		public bool  BossSpellBlueAura = true;
		public bool  BossBlackAura = true;
		public bool  BossDistortion = true;
	}

	
	public class ScoreData{
		public enum eResult{
			STAGE1=0,
			STAGE2,
			STAGE3,
			STAGE4,
			STAGE5,
			STAGE5_TRUE,
			ALL
		}
		
		public class Score{
			public int score;
			public string name;
			public int month;
			public int day;
			public int year;
			public eResult result;
		};
		
		public class SuiteScore{
			public Score[] scoreAry = new Score[10];
			public SuiteScore(){
				for(int i=0;i<scoreAry.Length;i++){
					scoreAry[i] = new Score();
				}
			}
		}
		
		/// <summary>
		/// Six suites in a 2 by 3 grid; the constructor fills every cell and then writes default
		/// entries, so a new ScoreData is usable before load.
		/// </summary>
		public SuiteScore[,] ScoreMatrix = new SuiteScore[2,3];
		public ScoreData(){
			for(int u=0;u<ScoreMatrix.GetLength(0);u++){
				for(int d=0;d<ScoreMatrix.GetLength(1);d++){
					ScoreMatrix[u,d] = new SuiteScore();
				}
			}
			init();
		}
		
		//ゲーム終了時呼ぶ
		public void save(){
			FileLoader.Save(this);
		}
		
		//起動時に呼ぶ
		public void load(){
			// FileLoader.Load fills this object in place; on failure the defaults are restored and
			// saved.
			if(!FileLoader.Load(this)){
				init ();
				save();
			}
		}
		
		//初期化
		public void init(){
			foreach(SuiteScore suscore in ScoreMatrix){
				for(int i=0;i<suscore.scoreAry.Length;i++){
					// Descending defaults by rank: entry 0 gets 100000, entry 1 gets 90000, down
					// to 10000 for entry 9.
					suscore.scoreAry[i].score = 100000-i*10000;
					suscore.scoreAry[i].name = "NoName";
					suscore.scoreAry[i].result=eResult.STAGE1;
					suscore.scoreAry[i].month=1;
					suscore.scoreAry[i].day=1;
					suscore.scoreAry[i].year=2014;
				}
			}
		}
	}

}
