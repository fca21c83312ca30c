/*
 * Shows a fill by sliding the mesh down by 1−val and offsetting its texture by the same amount;
 * color sets a half-strength tint on the renderer's material.
 */
using UnityEngine;

public class MeshGaugeController : MonoBehaviour {

	private MeshRenderer
		MRer;

	private float
		GaugeValue;

	private Material
		mat;

	public Color color {
		set {
			if (mat == null) {
				mat = MRer.material;
			}

			mat.SetColor("_TintColor", value * 0.5f);
		}
	}

	void Awake() {

		MRer = GetComponent<MeshRenderer>();
	}

	void Start() { }
	void Update() { }

	public void SetGaugeValue(float val) {

		GaugeValue = val;

		transform.localPosition = new Vector3(0, -1 + val, 0);

		MRer.material.SetTextureOffset("_MainTex", new Vector2(0, -1 + val));
	}
}
