/*
 * Polls two sets of Unity input axes and buttons, plus configurable joystick buttons, once per
 * frame and keeps three shared snapshots: held state, press edges and release edges. One
 * persistent instance holds the state, and static properties read it through the singleton. Each
 * Update first copies the held state into a previous-frame snapshot, then refreshes the held state
 * and derives the edges by comparing the two. The nested mapping class loads joystick button
 * numbers from "keyconf", writing defaults when loading fails, and turns each number into the key
 * name Unity's Input.GetKey accepts.
 */
using UnityEngine;
using System.Collections.Generic;
public class InputManager : SingletonMonoBehaviour<InputManager> {
	//パッドのボタンの対応番号クラスの宣言
	private PadCorrespondNumber m_PadCorrespondNumber;
	//入力情報クラスの定義
	private KeyInputInfo m_KeyInputBeforeStatus = new KeyInputInfo();
	/// <summary>
	/// Held state from the previous frame, used only to detect edges and never exposed.
	/// </summary>
	private KeyInputInfo m_KeyInputStatus = new KeyInputInfo();
	/// <summary>
	/// True only on the frame a control goes from released to held.
	/// </summary>
	private KeyInputInfo m_KeyInputDown = new KeyInputInfo();
	/// <summary>
	/// True only on the frame a control goes from held to released.
	/// </summary>
	private KeyInputInfo m_KeyInputUp = new KeyInputInfo();
	//パッドの対応番号クラスのプロパティ
	public static PadCorrespondNumber PadCorrespondInfo {
		get {
			// When the instance check fails, the getter returns null and the setter does nothing.
			if (SingletonMonoBehaviour<InputManager>.Instance) {
				return SingletonMonoBehaviour<InputManager>.Instance.m_PadCorrespondNumber;
			} else {
				return null;
			}
		}
		set {
			if (SingletonMonoBehaviour<InputManager>.Instance) {
				SingletonMonoBehaviour<InputManager>.Instance.m_PadCorrespondNumber = value;
			}
		}
	}
	//入力情報クラスのプロパティ
	public static KeyInputInfo KeyInputStatus {	//入力の状態
		get {
			return SingletonMonoBehaviour<InputManager>.Instance.m_KeyInputStatus;
		}
	}
	public static KeyInputInfo KeyInputDown {	//入力のスイッチが入った瞬間（1フレームの位置）
		get {
			return SingletonMonoBehaviour<InputManager>.Instance.m_KeyInputDown;
		}
	}
	public static KeyInputInfo KeyInputUp {	//入力のスイッチを離した瞬間（1フレームの位置）
		get {
			return SingletonMonoBehaviour<InputManager>.Instance.m_KeyInputUp;
		}
	}
	//------------------------------------------------------------------
	//初期化メソッド
	private void Awake(){
		//既にインスタンスが存在する場合は、自身を破棄する
		if(this != SingletonMonoBehaviour<InputManager>.Instance) {
			// A second InputManager destroys its whole GameObject and returns before setup, so
			// only the surviving instance loads a mapping.
			Destroy(this.gameObject);
			Debug.LogWarning("An instance of type is not Equal");
			return;
		}
		//シーンを遷移しても破壊しないようにするための処理
		DontDestroyOnLoad(this.gameObject);
		//パッドの対応クラスのインスタンス生成
		m_PadCorrespondNumber = new PadCorrespondNumber();
	}
	private void Start() {	//初期化
	}
	/// <summary>
	/// Order matters: if the copy ran after the refresh, the previous snapshot would equal the
	/// current one and no edge would ever fire.
	/// </summary>
	private void Update() {
		//変更前の入力情報をコピーしておくための処理（前情報の取得）
		CopyBeforeInformation();
		//現在の入力情報を取得する更新処理
		UpdateCurrentInputStatus();
	}
	//出力情報のコピーメソッド
	private void CopyBeforeInformation() {
		//メンバー変数単位でのコピー
		m_KeyInputBeforeStatus.UP = m_KeyInputStatus.UP;
		m_KeyInputBeforeStatus.DOWN = m_KeyInputStatus.DOWN;
		m_KeyInputBeforeStatus.LEFT = m_KeyInputStatus.LEFT;
		m_KeyInputBeforeStatus.RIGHT = m_KeyInputStatus.RIGHT;
		m_KeyInputBeforeStatus.Key1 = m_KeyInputStatus.Key1;
		m_KeyInputBeforeStatus.Key2 = m_KeyInputStatus.Key2;
		m_KeyInputBeforeStatus.Key3 = m_KeyInputStatus.Key3;
		m_KeyInputBeforeStatus.Pause = m_KeyInputStatus.Pause;
	}
	//現在の入力状態取得メソッド
	private void UpdateCurrentInputStatus() {
		//パッドの方向キーを取得
		m_KeyInputStatus.UP = (Input.GetAxisRaw("MoveVertical") > 0.5f || Input.GetAxisRaw("MoveVertical2") > 0.5f);
		m_KeyInputStatus.DOWN = (Input.GetAxisRaw("MoveVertical") < -0.5f || Input.GetAxisRaw("MoveVertical2") < -0.5f);
		m_KeyInputStatus.LEFT = (Input.GetAxisRaw("MoveHorizontal") < -0.5f || Input.GetAxisRaw("MoveHorizontal2") < -0.5f);
		m_KeyInputStatus.RIGHT = (Input.GetAxisRaw("MoveHorizontal") > 0.5f || Input.GetAxisRaw("MoveHorizontal2") > 0.5f);
		//キーコンフィグを考慮して、入力を確認するメソッド
		m_KeyInputStatus.Key1 = (Input.GetButton("Shot") || Input.GetButton("Shot2") || Input.GetKey(m_PadCorrespondNumber.StKey1));
		m_KeyInputStatus.Key2 = (Input.GetButton("Slow") || Input.GetButton("Slow2") || Input.GetKey(m_PadCorrespondNumber.StKey2));
		m_KeyInputStatus.Key3 = (Input.GetButton("Bomb") || Input.GetButton("Bomb2") || Input.GetKey(m_PadCorrespondNumber.StKey3));
		m_KeyInputStatus.Pause = (Input.GetButton("Pause") || Input.GetButton("Pause2") || Input.GetKey(m_PadCorrespondNumber.StPause));

		//キーを押した瞬間（1フレームの間だけTrueを返す）
		if(!m_KeyInputBeforeStatus.UP && m_KeyInputStatus.UP) {
			m_KeyInputDown.UP = true;
		} else {
			m_KeyInputDown.UP = false;
		}
		if(!m_KeyInputBeforeStatus.DOWN && m_KeyInputStatus.DOWN) {
			m_KeyInputDown.DOWN = true;
		} else {
			m_KeyInputDown.DOWN = false;
		}
		if(!m_KeyInputBeforeStatus.LEFT && m_KeyInputStatus.LEFT) {
			m_KeyInputDown.LEFT = true;
		} else {
			m_KeyInputDown.LEFT = false;
		}
		if(!m_KeyInputBeforeStatus.RIGHT && m_KeyInputStatus.RIGHT) {
			m_KeyInputDown.RIGHT = true;
		} else {
			m_KeyInputDown.RIGHT = false;
		}
		if(!m_KeyInputBeforeStatus.Key1 && m_KeyInputStatus.Key1) {
			m_KeyInputDown.Key1 = true;
		} else {
			m_KeyInputDown.Key1 = false;
		}
		if(!m_KeyInputBeforeStatus.Key2 && m_KeyInputStatus.Key2) {
			m_KeyInputDown.Key2 = true;
		} else {
			m_KeyInputDown.Key2 = false;
		}
		if(!m_KeyInputBeforeStatus.Key3 && m_KeyInputStatus.Key3) {
			m_KeyInputDown.Key3 = true;
		} else {
			m_KeyInputDown.Key3 = false;
		}
		if(!m_KeyInputBeforeStatus.Pause && m_KeyInputStatus.Pause) {
			m_KeyInputDown.Pause = true;
		} else {
			m_KeyInputDown.Pause = false;
		}

		//キーを離した瞬間（1フレームの間だけTrueを返す）
		if(m_KeyInputBeforeStatus.UP && !m_KeyInputStatus.UP) {
			m_KeyInputUp.UP = true;
		} else {
			m_KeyInputUp.UP = false;
		}
		if(m_KeyInputBeforeStatus.DOWN && !m_KeyInputStatus.DOWN) {
			m_KeyInputUp.DOWN = true;
		} else {
			m_KeyInputUp.DOWN = false;
		}
		if(m_KeyInputBeforeStatus.LEFT && !m_KeyInputStatus.LEFT) {
			m_KeyInputUp.LEFT = true;
		} else {
			m_KeyInputUp.LEFT = false;
		}
		if(m_KeyInputBeforeStatus.RIGHT && !m_KeyInputStatus.RIGHT) {
			m_KeyInputUp.RIGHT = true;
		} else {
			m_KeyInputUp.RIGHT = false;
		}
		if(m_KeyInputBeforeStatus.Key1 && !m_KeyInputStatus.Key1) {
			m_KeyInputUp.Key1 = true;
		} else {
			m_KeyInputUp.Key1 = false;
		}
		if(m_KeyInputBeforeStatus.Key2 && !m_KeyInputStatus.Key2) {
			m_KeyInputUp.Key2 = true;
		} else {
			m_KeyInputUp.Key2 = false;
		}
		if(m_KeyInputBeforeStatus.Key3 && !m_KeyInputStatus.Key3) {
			m_KeyInputUp.Key3 = true;
		} else {
			m_KeyInputUp.Key3 = false;
		}
		if(m_KeyInputBeforeStatus.Pause && !m_KeyInputStatus.Pause) {
			m_KeyInputUp.Pause = true;
		} else {
			m_KeyInputUp.Pause = false;
		}
	}
	//パッドのボタン番号対応クラス
	public class PadCorrespondNumber {
		//パッドのボタン番号と、その入力名
		private int key1;

		private string stKey1;
		private int key2;

		private string stKey2;
		private int key3;

		private string stKey3;
		private int pause;

		private string stPause;
		//コンストラクタ
		public PadCorrespondNumber() {
			// Loading here sets the numbers and key strings before the first Update reads them.
			load();
		}
		//自作クラス固有のメソッド
		//設定の読み込みメソッド
		public void load() {
			Dictionary<string, int> dict = new Dictionary<string, int>();
			//設定の読み込みに失敗した時の処理
			if(!FileLoader.Load("keyconf", dict)) {
				init();
				save();
			//設定の読み込みに成功した時の処理
			} else {
				//読み込んだ値を参照させる
				Key1 = dict["key1"];
				Key2 = dict["key2"];
				Key3 = dict["key3"];
				Pause = dict["pause"];
			}
		}
		public void save() {
			// The keys match those load reads, and button numbers are stored rather than strings.
			Dictionary<string, int> dict = new Dictionary<string, int>();
			//コンフィグデータを保存するための処理
			dict.Add("key1", key1);
			dict.Add("key2", key2);
			dict.Add("key3", key3);
			dict.Add("pause", pause);
			FileLoader.Save("keyconf", dict);
		}
		public void init() {
			//初期化したデータ
			Key1 = 0;
			Key2 = 1;
			Key3 = 2;
			Pause = 3;
		}

		public string StKey1 {
			get { return stKey1; }
		}
		public int Key1 {
			get { return key1; }
			set {
				// Each setter rebuilds its string, so Key1 = 5 gives "joystick button 5"; the St
				// properties are read-only, so a number and its string cannot drift apart.
				key1 = value; stKey1 = "joystick button " + value.ToString();
			}
		}

		public string StKey2 {
			get { return stKey2; }
		}
		public int Key2 {
			get { return key2; }
			set {
				key2 = value; stKey2 = "joystick button " + value.ToString();
			}
		}

		public string StKey3 {
			get { return stKey3; }
		}
		public int Key3 {
			get { return key3; }
			set {
				key3 = value; stKey3 = "joystick button " + value.ToString();
			}
		}

		public string StPause {
			get { return stPause; }
		}
		public int Pause {
			get { return pause; }
			set {
				pause = value; stPause = "joystick button " + value.ToString();
			}
		}
	}
	//入力情報の管理クラス
	public class KeyInputInfo {
		/// <summary>
		/// One flag set serves for held, pressed, released and previous state; the directions come
		/// from axes and the rest from buttons.
		/// </summary>
		public bool UP;
		public bool DOWN;
		public bool LEFT;
		public bool RIGHT;
		public bool Key1;
		public bool Key2;
		public bool Key3;
		public bool Pause;
	}
}
