/*
 * Builds and animates the MP gauge. SetGaugeInfo instantiates grid lines, bomb icons and a charge
 * threshold line for a given bar count. SetMPValue turns integer plus fractional MP into a 0–1
 * fill, and ChangeGauge pushes that fill to the bar, the mesh gauge and the GaugeTop marker.
 * StartThread runs a coroutine that sweeps the gauge up from zero, and until it finishes
 * SetMPValue updates icons and tint but not the fill. SetGaugeInfo needs GaugeTop, which Awake
 * finds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MPGaugeController : MonoBehaviour {

	[SerializeField] private EnergyBar
		GaugeBar;

	[SerializeField] private MeshGaugeController
		GaugeBarLL;

	[SerializeField] private GameObject
		GaugeGridPrefab,
		ChargeGridPrefab,
		BombIconPrefab;

	private int
		BarNum;

	private float
		GaugeValue = 1.0f,
		ChargeShotMP;

	private GameObject
		GaugeTop;

	private List<GameObject>
		BombIconList = new List<GameObject>();

	/// <summary>
	/// Stays true until AwakeThread completes, which blocks direct fill updates during the intro
	/// sweep.
	/// </summary>
	private bool
		IsAwaking = true;

	// Use this for initialization
	void Awake() {

		foreach (Transform t in transform) {
			GameObject obj = t.gameObject;

			switch (obj.name) {
			case "GaugeTop":
				GaugeTop = obj;
				break;
			}
		}
	}

	// Update is called once per frame
	void Start() { }
	void Update() { }

	void LateUpdate() {
	}

	public void StartThread() {
		StartCoroutine("AwakeThread");
	}

	public void SetGaugeInfo(int Bar, float ChargeShotMPUsage) {
		BarNum = Bar;
		ChargeShotMP = ChargeShotMPUsage;

		// Starts at 1 so that BarNum−1 dividers sit between the bars; for example, BarNum 4 gives
		// local y values of −0.25, 0 and 0.25.
		for (int i = 1; i < BarNum; i++) {
			GameObject G = Instantiate(GaugeGridPrefab) as GameObject;
			Vector3 s = G.transform.lossyScale;
			G.transform.parent = transform;
			G.transform.localPosition = new Vector3(0, -0.5f + (float)i / BarNum, -0.01f);
			G.transform.localScale = s;
		}

		//パワーアイテム
		for (int i = 0; i < BarNum; i++) {
			GameObject I = Instantiate(BombIconPrefab) as GameObject;
			Vector3 s = I.transform.lossyScale;
			Vector3 p = I.transform.position;
			I.transform.parent = GaugeTop.transform;
			I.transform.localPosition = p + Vector3.right * i * 0.3f;
			I.transform.localScale = s;

			BombIconList.Add(I);
		}

		//チャージ可能線
		GameObject Charge = Instantiate(ChargeGridPrefab) as GameObject;
		Vector3 q = Charge.transform.lossyScale;
		Charge.transform.parent = transform;
		Charge.transform.localPosition = new Vector3(0, -0.5f + (ChargeShotMPUsage / BarNum), -0.01f);
		Charge.transform.localScale = q;
	}

	public void SetMPValue(int iMP, float fMP) {

		// For example, iMP 2, fMP 0.5 and BarNum 4 give 2.5 / 4 = 0.625.
		GaugeValue = (iMP + fMP) / BarNum;

		for (int i = 0; i < BombIconList.Count; i++) {

			if (i < iMP) {
				BombIconList[i].SetActive(true);
			} else {
				BombIconList[i].SetActive(false);
			}
		}

		// GaugeValue × BarNum recovers the raw MP, so the mesh greys out while MP is below the
		// charge shot cost.
		if (GaugeValue * BarNum < ChargeShotMP) {
			GaugeBarLL.color = new Color(0.76f, 0.76f, 0.76f, 1);
		} else {
			GaugeBarLL.color = new Color(1, 1, 1, 1);
		}

		if (!IsAwaking) {
			ChangeGauge(GaugeValue);
		}
	}

	private void ChangeGauge(float val) {
		GaugeBar.valueCurrent = (int)(val * 10000);
		GaugeBarLL.SetGaugeValue(val);

		Vector3 p = GaugeTop.transform.localPosition;
		p.y = -0.5f + val;
		GaugeTop.transform.localPosition = p;
	}

	/// <summary>
	/// 毎フレームごとにMP増減をチマチマ処理するゲージ
	/// </summary>
	/// <returns>The thread.</returns>
	private IEnumerator AwakeThread() {

		IsAwaking = true;

		float count = 0;

		while (count < GaugeValue) {
			ChangeGauge(count);

			yield return null;

			count += 0.4f * GameMaster.dt;
		}

		IsAwaking = false;
	}
}
