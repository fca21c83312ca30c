/*
 * Drives a gauge mask by moving the child named GaugeMask each frame between two configured local
 * positions according to a stored fraction.
 */
using UnityEngine;

public class GlazeLevelGaugeController : MonoBehaviour {

	[SerializeField] private Vector3
		GaugeMaskMaxPosition,
		GaugeMaskMinPosition;

	private GameObject
		GaugeMask;

	private float
		GaugeValue = 1.0f;

	// Use this for initialization
	void Awake() {

		foreach (Transform t in transform) {
			GameObject obj = t.gameObject;

			switch (obj.name) {
			case "GaugeMask":
				GaugeMask = obj;
				break;
			}
		}
	}

	void Start() { }

	// Update is called once per frame
	void Update() {

		//位置を修正
		GaugeMask.transform.localPosition = GaugeMaskMinPosition +
			(GaugeMaskMaxPosition - GaugeMaskMinPosition) * GaugeValue;
	}

	void LateUpdate() { }

	/// <summary>
	/// Values above 1 clamp to 1, while values below 0 pass through unchanged, so the mask moves
	/// beyond the min position.
	/// </summary>
	public void SetGaugeValue(float val) {
		if (val <= 1.0f) {
			GaugeValue = val;
		} else {
			GaugeValue = 1.0f;
		}
	}
}
