/*
 * Runs the result screen after a run. On Start it records a no-continue full clear in the save
 * data, shows the score, then picks one of three flows. Extra-option or continued runs only fade
 * in a warning and go back to title. Otherwise the run's rank among the ten stored scores for this
 * character and difficulty is found; if it places, a blank entry is inserted and NameSelector
 * collects a name, which InputFinish stores and saves. The flows end in TitleBackLoadThread, which
 * waits for the black mask fade before activating the title scene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class NameEntryManager : MonoBehaviour{

	[SerializeField]
	private NameSelector nameSelector;
	public SpriteRenderer	ForeGroundBlackMaskSRer;

	[SerializeField]
	private TMPro.TextMeshPro ScoreTMP;
	[SerializeField]
	private TMPro.TextMeshPro ContinueWarningTMP;
	[SerializeField]
	private TMPro.TextMeshPro ExtraWarningTMP;
	[SerializeField]
	private TMPro.TextMeshPro InputNameTMP;
	[SerializeField]
	private TMPro.TextMeshPro RankTMP;
	[SerializeField]
	private TMPro.TextMeshPro PlayerTMP;
	[SerializeField]
	private TMPro.TextMeshPro SpritTMP;
	[SerializeField]
	private TMPro.TextMeshPro OutOfRankTMP;

	private TMPro.TextMeshPro TargetTMP;

	[SerializeField]
	private ScoreEnumerator	scoreEnumerator;

	/// <summary>
	/// Holds the slot InsertScore filled, so that InputFinish can set its name later.
	/// </summary>
	private GameMaster.ScoreData.Score 	NewScore;

	/// <summary>
	/// Gate for TitleBackLoadThread: it is set true when a mask fade starts and cleared by that
	/// fade's oncomplete callback.
	/// </summary>
	private bool TransSceneYierdStop = true;

	//================================================
	// 初期化処理。
	//================================================
	/// <summary>
	/// 最初の処理
	/// </summary>
	void Awake(){

		// WaitForSeconds in the coroutines runs on scaled time, so a time scale left at zero would
		// stall them.
		Time.timeScale = 1;

		//TMP Init
		ExtraWarningTMP.gameObject.SetActive(false);
		ContinueWarningTMP.gameObject.SetActive(false);
		InputNameTMP	.gameObject.SetActive(false);
		ContinueWarningTMP.gameObject.SetActive(false);
		InputNameTMP.gameObject	.SetActive(false);
		RankTMP.gameObject		.SetActive(false);
		PlayerTMP.gameObject	.SetActive(false);
		SpritTMP.gameObject		.SetActive(false);
		ScoreTMP.gameObject		.SetActive(false);
		OutOfRankTMP.gameObject	.SetActive(false);

	}

	// Use this for initialization
	void Start () {

		updateSaveData();

		//STG_Scoreを表示する。
		ScoreTMP.text = GameMaster.STG_Score.ToString();

		// Extra-option runs are checked first, so a run that is both extra and continued shows the
		// extra warning. Neither of these cases ranks the score.
		if (GameMaster.gameConfig.ExOptionEnable) {
			//エキストラ画面。
			TargetTMP = ExtraWarningTMP;
			// The text starts fully transparent; CantResultThread fades it in through updateTMP.
			updateTMP (0);
			StartCoroutine ("CantResultThread");
			return;
		} else if (GameMaster.IsContinued) {
			// コンティニュー画面。
			TargetTMP = ContinueWarningTMP;
			updateTMP (0);
			StartCoroutine ("CantResultThread");
			return;
		} else {
			// Scoreアップデート
			RankTMP.gameObject.SetActive (true);
			PlayerTMP.gameObject.SetActive (true);
			SpritTMP.gameObject.SetActive (true);
			switch (GameMaster.playerUnitID) {
			case GameMaster.ePlayerID.Reimu:
				PlayerTMP.text = "Reimu";
				break;
			case GameMaster.ePlayerID.Marisa:
				PlayerTMP.text = "Marisa";
				break;
			}
			switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy:
				RankTMP.text = "Easy";
				break;
			case GameMaster.eDifficulty.Normal:
				RankTMP.text = "Normal";
				break;
			case GameMaster.eDifficulty.Hard:
				RankTMP.text = "Hard";
				break;
			}
			int index = calcRank ();
			// calcRank gives the slot from 0 to 9 that the score enters, or -1 when it beats none
			// of the ten.
			if (index != -1) {
				InputNameTMP.gameObject.SetActive (true);
				// The entry is inserted before loading, so the shown table already contains the
				// new row.
				InsertScore (index);
				scoreLoadAndShow ();

				// Every row except the new one is dimmed to half brightness.
				for (int ii = 0; ii < 10; ii++) {
					if (ii != index) {
						scoreEnumerator.scoreAry [ii].setBrightness (0.5f);
					}
				}
				
				// Rows are 0.48 units apart, so rank index 3 puts the name 1.44 units below the
				// table origin. The x value is taken from that row's name text.
				Vector3 namePosition = scoreEnumerator.transform.position +
					Vector3.down * 0.48f * index;	// 行のオフセットを足している。
				namePosition.x = scoreEnumerator.scoreAry [index].getNameTMPosition().x;
				nameSelector.NSStart (namePosition);

				// StartThread fades the mask out before it hands focus to the selector.
				StartCoroutine ("StartThread");
			} else {
				ScoreTMP.gameObject.SetActive (true);
				OutOfRankTMP.gameObject.SetActive (true);
				scoreLoadAndShow ();
				StartCoroutine ("OutRankThread");
			}

			return;
		}
	}

	/// <summary>
	/// スコアロードと表示。
	/// </summary>
	void scoreLoadAndShow(){
		// The character maps to 0 or 1 and the difficulty to 0, 1 or 2, the same indexes that
		// InsertScore and calcRank use for ScoreMatrix.
		int player = 0;
		int difficult = 0;
		switch (GameMaster.playerUnitID) {
		case GameMaster.ePlayerID.Reimu:
			player = 0;
			break;
		case GameMaster.ePlayerID.Marisa:
			player = 1;
			break;
		}
		switch (GameMaster.GameDifficulty) {
		case GameMaster.eDifficulty.Easy:
			difficult = 0;
			break;
		case GameMaster.eDifficulty.Normal:
			difficult = 1;
			break;
		case GameMaster.eDifficulty.Hard:
			difficult = 2;
			break;
		}
		scoreEnumerator.loadingInformation(player, difficult);
		scoreEnumerator.Show ();
	}

	//================================================
	// フレーム処理。
	//================================================
	void Update () {

	}
	/// <summary>
	/// セーブデータのアップデート。
	/// </summary>
	void updateSaveData(){

		//ノーコンクリアフラグ。
		if (!GameMaster.IsContinued
			&& GameMaster.STG_Result == GameMaster.ScoreData.eResult.ALL) {
			// Only a run with no continue and an ALL result gets here. The clear flag and a stage
			// count of 5 are set for the current character and difficulty, then saved.
			GameMaster.saveData.NoContinueClearFlag = true;

			switch (GameMaster.playerUnitID) {
			case GameMaster.ePlayerID.Reimu:
				switch (GameMaster.GameDifficulty) {
				case GameMaster.eDifficulty.Easy:
					GameMaster.saveData.ClearFlag_1E = true;
					GameMaster.saveData.ClearStageNum_1E = 5;
					break;
				case GameMaster.eDifficulty.Normal:
					GameMaster.saveData.ClearFlag_1N = true;
					GameMaster.saveData.ClearStageNum_1N = 5;
					break;
				case GameMaster.eDifficulty.Hard:
					GameMaster.saveData.ClearFlag_1H = true;
					GameMaster.saveData.ClearStageNum_1H = 5;
					break;
				}
				break;
			case GameMaster.ePlayerID.Marisa:
				switch (GameMaster.GameDifficulty) {
				case GameMaster.eDifficulty.Easy:
					GameMaster.saveData.ClearFlag_2E = true;
					GameMaster.saveData.ClearStageNum_2E = 5;
					break;
				case GameMaster.eDifficulty.Normal:
					GameMaster.saveData.ClearFlag_2N = true;
					GameMaster.saveData.ClearStageNum_2N = 5;
					break;
				case GameMaster.eDifficulty.Hard:
					GameMaster.saveData.ClearFlag_2H = true;
					GameMaster.saveData.ClearStageNum_2H = 5;
					break;
				}
				break;
			}
			GameMaster.saveData.save ();
		}
	}
	private void InsertScore(int index){

		int player = 0;
		int difficult = 0;
		switch (GameMaster.playerUnitID) {
		case GameMaster.ePlayerID.Reimu:
			player = 0;
			break;
		case GameMaster.ePlayerID.Marisa:
			player = 1;
			break;
		}
		switch (GameMaster.GameDifficulty) {
		case GameMaster.eDifficulty.Easy:
			difficult = 0;
			break;
		case GameMaster.eDifficulty.Normal:
			difficult = 1;
			break;
		case GameMaster.eDifficulty.Hard:
			difficult = 2;
			break;
		}

		// Walks from the last slot up to index, moving each entry down one place so that slot 9 is
		// dropped. For example, index 7 moves 8 to 9 and 7 to 8, then builds the new entry in 7.
		for(int ii=9; ii>=index; ii--){
			if( ii != index ){
				GameMaster.scoreData.ScoreMatrix[player, difficult].scoreAry[ii] =
					GameMaster.scoreData.ScoreMatrix[player, difficult].scoreAry[ii-1];
			}
			else{
				GameMaster.scoreData.ScoreMatrix[player, difficult].scoreAry[ii] =
					new GameMaster.ScoreData.Score();
				DateTime dt = DateTime.Now;
				// The name starts empty and is filled in later by InputFinish through NewScore.
				NewScore = GameMaster.scoreData.ScoreMatrix[player, difficult].scoreAry[ii];
				GameMaster.scoreData.ScoreMatrix[player, difficult].scoreAry[ii].name = string.Empty;
				GameMaster.scoreData.ScoreMatrix[player, difficult].scoreAry[ii].score = GameMaster.STG_Score;
				GameMaster.scoreData.ScoreMatrix[player, difficult].scoreAry[ii].day = dt.Day;
				GameMaster.scoreData.ScoreMatrix[player, difficult].scoreAry[ii].month = dt.Month;
				GameMaster.scoreData.ScoreMatrix[player, difficult].scoreAry[ii].year = dt.Year;
				GameMaster.scoreData.ScoreMatrix[player, difficult].scoreAry[ii].result = GameMaster.STG_Result;
			}
		}
	}

	/// <summary>
	/// ランクのさだめ。
	/// </summary>
	/// <returns>The rank.</returns>
	private int calcRank(){
		int playerSTGNumber = 0;
		int difficultSTGNumber = 0;
		switch (GameMaster.playerUnitID) {
		case GameMaster.ePlayerID.Reimu:
			playerSTGNumber = 0;
			break;
		case GameMaster.ePlayerID.Marisa:
			playerSTGNumber = 1;
			break;
		}
		switch (GameMaster.GameDifficulty) {
		case GameMaster.eDifficulty.Easy:
			difficultSTGNumber = 0;
			break;
		case GameMaster.eDifficulty.Normal:
			difficultSTGNumber = 1;
			break;
		case GameMaster.eDifficulty.Hard:
			difficultSTGNumber = 2;
			break;
		}
		
		int index = -1;
		// The first slot whose stored score is strictly lower wins, so a tie ranks below the old
		// entry. With stored scores 1000, 800, 500 and a score of 900, index is 1.
		for(int ii=0; ii<10; ii++){
			int serializedScore = GameMaster.scoreData.ScoreMatrix[ playerSTGNumber, difficultSTGNumber ].scoreAry[ii].score;
			if( GameMaster.STG_Score > serializedScore ){
				index = ii;
				break;
			}
		}

		return index;
	}
	/// <summary>
	/// コンティニューまたはEXでゲームオーバーした時のフロー。
	/// </summary>
	/// <returns>The this thread.</returns>
	private IEnumerator CantResultThread(){

		// Fades the mask out over 0.4 s, then fades the warning text from alpha 0 to 1 over 0.5 s,
		// holds for about 4 s and returns to title.
		TargetTMP.gameObject.SetActive (true);

		TransForeBlackAlpha (0, 0.4f);

		yield return new WaitForSeconds (0.3f);

		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 0.0f,
			"to", 1.0f,
			"time", 0.5f,
			"onupdate", "updateTMP"
			));

		yield return new WaitForSeconds (4);

		StartCoroutine ("TitleBackLoadThread");
	}

	private void updateTMP(float value){
		Color temporal = TargetTMP.color;
		temporal.a = value;
		TargetTMP.color = temporal;
	}

	/// <summary>
	/// ランク圏外の処理。
	/// </summary>
	/// <returns>The out rank thread.</returns>
	private IEnumerator OutRankThread(){

		TransForeBlackAlpha (0, 0.4f);

		yield return new WaitForSeconds (1.0f);

		// Waits up to 6 s of GameMaster.dt time, or less if Key1 is held, before returning to
		// title.
		float time = 0.0f;
		while (time < 6.0f) {
			if( InputManager.KeyInputStatus.Key1 ){
				break;
			}
			time += GameMaster.dt;
			yield return null;
		}

		StartCoroutine ("TitleBackLoadThread");
	}
	
	private IEnumerator StartThread(){

		TransForeBlackAlpha (0, 0.4f);

		yield return new WaitForSeconds (0.4f);

		// Cursor and focus are given only after the fade wait, so input isn't read while the
		// screen is still dark.
		nameSelector.AwakeName ();
		nameSelector.focus = true;
	}
	/// <summary>
	/// Nameの入力が終了したことを検知。
	/// タイトルロードになる。
	/// </summary>
	public void InputFinish(string namedata){
		// Called by NameSelector when the finish cell is chosen. The name goes into the slot
		// InsertScore created, and the whole score table is saved.
		NewScore.name = namedata;
		GameMaster.scoreData.save ();

		StartCoroutine ("TitleBackLoadThread");
	}

	private IEnumerator TitleBackLoadThread(){

		TransForeBlackAlpha (1, 0.35f);

		// The scene loads in the background but stays inactive until the fade to black finishes.
		AsyncOperation operation = Application.LoadLevelAsync ("TitleLoadScene");
		operation.allowSceneActivation = false; 
		operation.priority = 0;
		
		// TransForeBlackAlpha set the flag true just above, so this loop waits for this fade's
		// oncomplete rather than an earlier one.
		while (TransSceneYierdStop)
			yield return null;

		operation.allowSceneActivation = true;

		yield return operation;

	}

	/// <summary>
	/// Tweens the mask alpha from its current value to value over time seconds, ignoring time
	/// scale. updateFBAlpha applies each step, and TransSceneEnable runs at the end.
	/// </summary>
	public void TransForeBlackAlpha(float value, float time){
		TransSceneYierdStop = true;
		iTween.ValueTo( gameObject, iTween.Hash(
			"from", ForeGroundBlackMaskSRer.color.a,
			"to", value,
			"time", time,
			"onupdate", "updateFBAlpha",
			"ignoretimescale", true,
			"oncomplete", "TransSceneEnable"
			));
	}

	private void TransSceneEnable(){
		TransSceneYierdStop = false;
	}

	private void updateFBAlpha(float val){
		Color col = ForeGroundBlackMaskSRer.color;
		col.a = val;
		ForeGroundBlackMaskSRer.color = col;
	}

}
