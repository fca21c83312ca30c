/*
 * Shows a fill level by setting the alpha of the Fire object's sprite directly from the given
 * value.
 */
using UnityEngine;

public class HPExtendGaugeController : MonoBehaviour {

	[SerializeField] private GameObject
		Fire;

	private SpriteRenderer
		FireSRer;

	// Use this for initialization
	void Awake() {

		FireSRer = Fire.GetComponent<SpriteRenderer>();
	}

	public void SetGaugeValue(float val) {

		Color tmp = FireSRer.color;

		tmp.a = val;

		FireSRer.color = tmp;
	}
}
