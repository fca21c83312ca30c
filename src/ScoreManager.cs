/*
 * Keeps score, combo and final-rate state and pushes it to the ScoreController displays. Enemy
 * kills reported through EnemyDestroy build a combo from a base score and a leverage count.
 * LateUpdate counts the combo timer down, and when it runs out ComboFinalize adds base × leverage
 * to the score, grants MP, raises the final rate and checks extends. Extend thresholds come from a
 * per-difficulty iterator that yields ascending scores, and crossing one raises the player's max
 * HP. Scores live in static fields, and the static methods reach the instance through Ins, doing
 * nothing before Awake sets it.
 */
using UnityEngine;
using System.Collections;

public class ScoreManager : MonoBehaviour {

	[SerializeField] private GameObject
		MaxScoreObject,
		CurrentScoreObject,
		LeverageObject,
		BaseScoreObject,
		MultipliedScoreObject,
		ComboTimeObject,
		NextExtendObject;

	private ScoreController
		MaxScoreController,
		CurrentScoreController,
		LeverageController,
		BaseScoreController,
		MultipliedScoreController,
		NextExtendController;

	public ScoreController FinalRateScoreController;

	private bool m_EnableFinalRateIncrease = true;

	/// <summary>
	/// These are static; tmpScore accumulates the current combo's base score and, like
	/// PointLeverage, is cleared only in ComboFinalize.
	/// </summary>
	private static int
		MaxScore = 0,
		tmpScore = 0;

	public static int
		CurrentScore = 0,
		PointLeverage = 0;

	private static float
		ComboTime = 0;

	/// <summary>
	/// NextExtendScore starts high so that no extend fires before Start reads the first threshold.
	/// </summary>
	private int
		NextExtendScore = 99999999,
		m_FinalRate = 0;

	private bool
		IsComboTime = false;

	/// <summary>
	/// Iterator over extend thresholds; it becomes null once exhausted, which stops ExtendCheck's
	/// loop.
	/// </summary>
	private System.Collections.IEnumerator microthread;

	private static ScoreManager Ins = null;

	public static void ResetFinalRate() {
		if (Ins) {
			Ins.m_FinalRate = 0;
			Ins.FinalRateScoreController.NumberUpdate(Ins.m_FinalRate);
		}
	}

	public static bool EnableFinalRateIncrease {
		get {
			if (Ins) {
				return Ins.m_EnableFinalRateIncrease;
			} else {
				return false;
			}
		}
		set {
			if (Ins) {
				Ins.m_EnableFinalRateIncrease = value;
			}
		}
	}

	// Use this for initialization
	void Awake() {

		Ins = this;

		BaseScoreController = BaseScoreObject.GetComponent<ScoreController>();
		CurrentScoreController = CurrentScoreObject.GetComponent<ScoreController>();
		LeverageController = LeverageObject.GetComponent<ScoreController>();
		MaxScoreController = MaxScoreObject.GetComponent<ScoreController>();
		MultipliedScoreController = MultipliedScoreObject.GetComponent<ScoreController>();
		NextExtendController = NextExtendObject.GetComponent<ScoreController>();

		// Easy and Normal share thresholds, and any other difficulty uses the Hard list.
		switch (GameMaster.GameDifficulty) {
		case GameMaster.eDifficulty.Easy:
			microthread = ExtendThread_E();
			break;

		case GameMaster.eDifficulty.Normal:
			microthread = ExtendThread_N();
			break;

		default:
			microthread = ExtendThread_H();
			break;
		}

		CurrentScore = 0;
	}

	/// <summary>
	/// ゲームコンティニュー時の初期化
	/// </summary>
	public static void Continue() {
		if (Ins) {
			CurrentScore = 0;
			Ins.CurrentScoreController.NumberUpdate(CurrentScore);

			ResetFinalRate();

			switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy:
				Ins.microthread = Ins.ExtendThread_E();
				break;

			case GameMaster.eDifficulty.Normal:
				Ins.microthread = Ins.ExtendThread_N();
				break;

			default:
				Ins.microthread = Ins.ExtendThread_H();
				break;
			}

			// Advances once to read the first threshold without granting HP, unlike Extend.
			if (Ins.microthread != null) {
				if (!Ins.microthread.MoveNext()) {
					Ins.microthread = null;
				} else {
					int? cur;
					cur = Ins.microthread.Current as int?;
					if (cur != null) {
						Ins.NextExtendScore = cur.Value;

						Ins.NextExtendController.NumberUpdate(Ins.NextExtendScore);
					}
				}
			}
		}
	}

	// Use this for initialization
	void Start() {

		// PlayerChar and Level index the stored score table, and an unlisted character or
		// difficulty falls back to 0.
		int PlayerChar = 0, Level = 0;

		switch (GameMaster.playerUnitID) {
		case GameMaster.ePlayerID.Reimu:
			break;

		case GameMaster.ePlayerID.Marisa:
			PlayerChar = 1;
			break;
		}

		switch (GameMaster.playerUnitID) {
		case GameMaster.ePlayerID.Reimu:
			break;

		case GameMaster.ePlayerID.Marisa:
			PlayerChar = 1;
			break;
		}

		switch (GameMaster.GameDifficulty) {
		case GameMaster.eDifficulty.Easy:
			Level = 0;
			break;

		case GameMaster.eDifficulty.Normal:
			Level = 1;
			break;

		case GameMaster.eDifficulty.Hard:
			Level = 2;
			break;
		}

		//ハイスコア取得
		MaxScore = GameMaster.scoreData.ScoreMatrix[PlayerChar, Level].scoreAry[0].score;
		Ins.MaxScoreController.NumberUpdate(MaxScore);
		Ins.LeverageController.NumberUpdate(0);
		Ins.BaseScoreController.NumberUpdate(0);
		Ins.MultipliedScoreController.NumberUpdate(0);
		Ins.CurrentScoreController.NumberUpdate(0);
		FinalRateScoreController.NumberUpdate(0);

		if (microthread != null) {
			if (!microthread.MoveNext()) {
				microthread = null;
			} else {
				int? cur;
				cur = microthread.Current as int?;
				if (cur != null) {
					NextExtendScore = cur.Value;
					NextExtendController.NumberUpdate(NextExtendScore);
				}
			}
		}
	}

	// Update is called once per frame
	void Update() {

	}

	void LateUpdate() {
		ComboUpdate();
	}

	public static void StartFinalRateDecrease() {
		if (Ins) {
			// The guard keeps repeated calls from stacking extra repeating invokes; the rate then
			// drops by 1 every third of a second and stops at 0.
			if (!Ins.IsInvoking("DecreaseFinalRate")) {
				Ins.InvokeRepeating("DecreaseFinalRate", 1.0f / 3.0f, 1.0f / 3.0f);
			}
		}
	}

	public static void StopFinalRateDecrease() {
		if (Ins) {
			Ins.CancelInvoke("DecreaseFinalRate");
		}
	}

	private void DecreaseFinalRate() {
		if (m_FinalRate > 0) {
			m_FinalRate--;
			FinalRateScoreController.NumberUpdate(m_FinalRate);
		}
	}

	public static void EnemyDestroy(GameObject obj, int Score) {
		
		if (Ins) {
			// Starting a new combo clears the previous combo's displays and cancels their delayed
			// reset.
			if (!Ins.IsComboTime) {
				Ins.LeverageController.NumberUpdate(0);
				Ins.BaseScoreController.NumberUpdate(0);
				Ins.MultipliedScoreController.NumberUpdate(0);
				Ins.StopCoroutine("ComboNumberResetThread");
			}

			tmpScore += Score;
			// Each kill refills the combo window to 0.533333 s, the same value ComboUpdate uses to
			// normalise the timer it sends to ComboTimeObject.
			ComboTime = 0.533333f;
			PointLeverage++;
			if (PointLeverage > 99) {
				PointLeverage = 99;
			}

			Ins.LeverageController.NumberUpdate(PointLeverage);
			Ins.LeverageController.ScaleEffect(2, 0.19f);

			Ins.BaseScoreController.SmoothNumberUpdate(tmpScore, 0.166666f);
			Ins.BaseScoreController.ScaleEffect(1.5f, 0.166666f);

			// For example, three kills worth 100 each give tmpScore 300 and leverage 3, shown as
			// 900.
			Ins.MultipliedScoreController.SmoothNumberUpdate(tmpScore * PointLeverage, 0.222222f);
			Ins.MultipliedScoreController.ScaleEffect(2.2f, 0.222222f);

			Ins.IsComboTime = true;
		}
	}

	private void ComboUpdate() {
		
		ComboTimeObject.SendMessage("ComboTimeUpdate", ComboTime / 0.533333f);

		// The timer only goes negative after one subtraction past zero, so a combo ends one
		// LateUpdate after time runs out; at exactly 0 nothing happens.
		if (ComboTime < 0) {
			ComboTime = 0;

			ComboFinalize();

			// Clears the base and multiplied displays about 0.83 s later, then the leverage after
			// another 0.25 s; a new kill before then stops it.
			StartCoroutine("ComboNumberResetThread");

			IsComboTime = false;
		} else if (ComboTime > 0) {
			ComboTime -= GameMaster.dt;
		}
	}

	private void ComboFinalize() {
		if (STGManager.Player) {
			// The MP bonus rises toward 0.35 with leverage; leverage 10 gives 0.35 × (1 − e^−0.6)
			// ≈ 0.16.
			STGManager.Player.SendMessage("AddMPf", 0.35f * (1.0f - Mathf.Exp(-0.06f * PointLeverage)));
		}

		CurrentScore += tmpScore * PointLeverage;
		Ins.CurrentScoreController.SmoothNumberUpdate(CurrentScore, 0.533333f);

		if (m_EnableFinalRateIncrease) {
			// The rate gain grows roughly with leverage squared; leverage 10 adds 10 × (5 + 3) × 2
			// = 160.
			m_FinalRate += PointLeverage * ((int)(PointLeverage * 0.50f) + 3) * 2;
		}
		tmpScore = 0;
		PointLeverage = 0;

		FinalRateScoreController.SmoothNumberUpdate(m_FinalRate, 0.533333f);

		// Checked after the score is added, so one large combo can pass several thresholds at
		// once.
		ExtendCheck();

		if (CurrentScore > MaxScore) {
			MaxScore = CurrentScore;
			Ins.MaxScoreController.SmoothNumberUpdate(MaxScore, 0.533333f);
		}
	}

	private IEnumerator ComboNumberResetThread() {
		yield return new WaitForSeconds(0.833333f);

		Ins.BaseScoreController.SmoothNumberUpdate(0, 0.25f);
		Ins.MultipliedScoreController.SmoothNumberUpdate(0, 0.25f);

		yield return new WaitForSeconds(0.25f);

		Ins.LeverageController.NumberUpdate(0);
	}

	//最終スコアレートを削る
	public static void LostFinalRate() {
		if (Ins) {
			// Cuts the rate by 15% with truncation; for example, 160 becomes 136.
			Ins.m_FinalRate = (int)(Ins.m_FinalRate * 0.85f);
			Ins.FinalRateScoreController.SmoothNumberUpdate(Ins.m_FinalRate, 1.0f / 3.0f);
		}
	}

	//スコアを加算する
	public static void AddScore(int num) {

		if (Ins) {
			CurrentScore += num;
			Ins.CurrentScoreController.SmoothNumberUpdate(CurrentScore, 0.533333f);

			Ins.ExtendCheck();

			if (CurrentScore > MaxScore) {
				MaxScore = CurrentScore;
				Ins.MaxScoreController.SmoothNumberUpdate(MaxScore, 0.533333f);
			}
		}
	}

	public static void AddScoreWithFinalRate(int num) {

		if (Ins) {
			// The points are multiplied by the current final rate, so a rate of 0 adds nothing.
			CurrentScore += num * Ins.m_FinalRate;
			Ins.CurrentScoreController.SmoothNumberUpdate(CurrentScore, 0.533333f);

			Ins.ExtendCheck();

			if (CurrentScore > MaxScore) {
				MaxScore = CurrentScore;
				Ins.MaxScoreController.SmoothNumberUpdate(MaxScore, 0.533333f);
			}
		}
	}

	/// <summary>
	/// Yields thresholds in ascending order; after the final value the iterator ends and Extend
	/// sets microthread to null.
	/// </summary>
	private System.Collections.IEnumerator ExtendThread_E() {
		yield return 10000;
		yield return 50000;
		yield return 100000;
		yield return 150000;
		yield return 300000;
		yield return 999999999;
	}

	private System.Collections.IEnumerator ExtendThread_N() {
		yield return 10000;
		yield return 50000;
		yield return 100000;
		yield return 150000;
		yield return 300000;
		yield return 999999999;
	}

	private System.Collections.IEnumerator ExtendThread_H() {
		yield return 30000;
		yield return 60000;
		yield return 120000;
		yield return 240000;
		yield return 480000;
		yield return 999999999;
	}

	private void ExtendCheck() {
		// Loops so that each threshold passed by one gain grants an extend; Extend advances the
		// iterator, and a null iterator ends the loop.
		while (CurrentScore >= NextExtendScore && microthread != null) {
			Extend();
		}
	}

	private void Extend() {
		if (microthread != null) {
			if (!microthread.MoveNext()) {
				microthread = null;
			} else {
				int? cur;
				cur = microthread.Current as int?;
				if (cur != null) {
					NextExtendScore = cur.Value;
					NextExtendController.NumberUpdate(NextExtendScore);

					// HP is granted only when a new threshold is read, so passing the last one
					// adds none.
					ExtendMaxHP();
				}
			}
		}
	}

	private void ExtendMaxHP() {
		if (STGManager.Player) {
			BasePlayerUnit BPU = STGManager.Player.GetComponent<BasePlayerUnit>();
			// Raises max and current HP together, then adds one UI icon and plays the extend
			// sound.
			BPU.MaxHP = BPU.MaxHP + 1;
			BPU.iHP = BPU.iHP + 1;
			UIManager.ExtendMaxHP(BPU.MaxHP);
			AudioManager.PlaySound("Extend", false);
		}
	}
}
