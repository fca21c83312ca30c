/*
 * Keeps the in-game HUD in step with the player. SetPlayerProperty stores the player unit, sets up
 * the MP gauge and builds one HP icon per max HP. Each LateUpdate repositions the frames and
 * refreshes the MP, HP icon, glaze and HP extend gauges from that unit. Static methods reach the
 * single instance through Ins, set in Awake, and do nothing before it. The per-frame refreshes
 * check STGManager.Player before reading the stored unit.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {

	private static UIManager Ins;

	public GameObject
		RightFrame,
		LeftFrame,
		RightShutter,
		LeftShutter;

	[SerializeField] private GameObject
		MPGauge;

	private MPGaugeController
		MPGCon;

	[SerializeField] private GameObject
		HPIconPrefab;

	[SerializeField] private Vector3
		HPIconLocalPosition;

	[SerializeField] private float
		HPIconYSpan;

	[SerializeField] private GameObject
		HPExtendGaugeObject,
		CurrentHPScoreObject,
		MaximumHPScoreObject;
	private ScoreController
		CurrentHPScoreController,
		MaximumHPScoreController;

	[SerializeField] private EnergyBar
		GlazeGaugeBar;

	private List<HPIconController>
		HPIconList;

	private BasePlayerUnit
		m_BPU;

	// Use this for initialization
	void Awake() {

		Ins = this;

		CurrentHPScoreController = CurrentHPScoreObject.GetComponent<ScoreController>();
		MaximumHPScoreController = MaximumHPScoreObject.GetComponent<ScoreController>();

		MPGCon = MPGauge.GetComponent<MPGaugeController>();
	}

	void Start() { }
	void Update() { }

	void LateUpdate() {

		UpdateFramePosition();

		UpdateMPGauge();
		UpdateHPIcon();
		UpdateGlazeGauge();
		UpdateHPExtendGauge();
	}

	private void UpdateFramePosition() {
		Vector3 p = transform.position;

		p.x = STGManager.STGScreenPosX;

		transform.position = p;

		p = RightFrame.transform.position;
		// The frames sit at half the screen width on each side of the centre.
		p.x = STGManager.STGScreenSizeX / 2;
		RightFrame.transform.position = p;

		p = LeftFrame.transform.position;
		p.x = -STGManager.STGScreenSizeX / 2;
		LeftFrame.transform.position = p;
	}

	public void SetPlayerProperty(BasePlayerUnit BPU) {
		m_BPU = BPU;

		MPGCon.SetGaugeInfo(m_BPU.MaxMP, BPU.MPUsage);

		MPGCon.SetMPValue(m_BPU.iMP, m_BPU.fMP);
		MPGCon.StartThread();

		// Destroys icons from a previous player so that repeated calls do not pile them up.
		if (HPIconList != null) {
			foreach (HPIconController ic in HPIconList) {
				Destroy(ic.gameObject);
			}
			HPIconList.Clear();
		}
		HPIconList = new List<HPIconController>();

		// Icons are numbered from 1, and ExtendMaxHP uses the number for placement.
		for (int i = 0; i < BPU.MaxHP; i++) {
			ExtendMaxHP(i + 1);
		}
	}

	private void UpdateMPGauge() {
		if (STGManager.Player) {
			MPGCon.SetMPValue(m_BPU.iMP, m_BPU.fMP);

			int MPLevel = m_BPU.iMP * 500 + (int)(m_BPU.fMP * 500);
		}
	}

	private void UpdateHPExtendGauge() {
		if (STGManager.Player) {

			// Gives an alpha fraction; for example, fHP 3 of MaximumfHP 4 gives 0.75.
			HPExtendGaugeObject.SendMessage("SetGaugeValue", (float)m_BPU.fHP / (float)m_BPU.MaximumfHP);
		}
	}

	private void UpdateHPIcon() {

		if (HPIconList != null) {

			for (int i = 0; i < HPIconList.Count; i++) {
				if (STGManager.Player) {
					if (m_BPU.iHP >= i) {
						HPIconList[i].SetIconStatus(true);
					} else {
						HPIconList[i].SetIconStatus(false);
					}
				} else {
					HPIconList[i].SetIconStatus(false);
				}
			}
		}
	}

	public static void ExtendMaxHP(int num) {
		if (Ins) {
			GameObject H = Instantiate(Ins.HPIconPrefab) as GameObject;

			H.transform.parent = Ins.LeftFrame.transform;
			H.transform.localPosition = Ins.HPIconLocalPosition;
			// Icon n is raised by (n−1) spans, and even-numbered icons shift 0.8 to the right,
			// giving a zigzag column.
			H.transform.Translate(Vector3.up * Ins.HPIconYSpan * (num - 1));

			if (num % 2 == 0) {
				H.transform.Translate(Vector3.right * 0.8f);
			}

			Ins.HPIconList.Add(H.GetComponent<HPIconController>());
		}
	}

	public static void UpdateHPGaugeScore(int current, int maximum) {
		if (Ins) {
			Ins.CurrentHPScoreController.NumberUpdate(current);
			Ins.MaximumHPScoreController.NumberUpdate(maximum);
		}
	}

	private void UpdateGlazeGauge() {
		if (STGManager.Player) {
			// GlazeRate is scaled by 1000 into the bar's integer value; for example, 0.5 gives
			// 500.
			GlazeGaugeBar.valueCurrent = (int)(1000f * m_BPU.GlazeRate);
		} else {
			GlazeGaugeBar.valueCurrent = 0;
		}
	}

	///<summary>
	///ラストスペルのシャッター演出に使用する，0なら開いている．
	///</summary>
	public static void SetShutterValue(float Val) {
		// The right shutter moves to −Val and the left to +Val along local x, so the two move in
		// opposite directions.
		if (Ins) {
			Ins.RightShutter.transform.localPosition = new Vector3(-Val, 0, 0);
			Ins.LeftShutter.transform.localPosition = new Vector3(Val, 0, 0);
		}
	}
}
