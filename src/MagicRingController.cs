using UnityEngine;

/// <summary>
/// The ring under the boss's magic circle; it turns slowly and fades in and out with the spell,
/// like BossMagicCircle.
/// </summary>
public class MagicRingController : MonoBehaviour {
	Renderer[] RingRenderers;

	float MaterialAlpha;

	public float RotSpeed = -45f;

	void Awake () {
		RingRenderers = GetComponentsInChildren<Renderer>();
	}

	void Update () {
		transform.Rotate(0, 0, RotSpeed*GameMaster.dt, Space.World);
	}


	public void AppearRing(){
		// Starts from the stored alpha, so calling this during a disappear continues smoothly from
		// where it is.
		iTween.ValueTo(gameObject, iTween.Hash("from", MaterialAlpha, "to", 1f, "time", 1.0f, "onupdate", "UpdateRingAlpha"));
	}
	public void DisappearRing(){
		iTween.ValueTo(gameObject, iTween.Hash("from", MaterialAlpha, "to", 0f, "time", 0.6f, "onupdate", "UpdateRingAlpha"));
	}

	public void UpdateRingAlpha(float val){
		MaterialAlpha = val;

		foreach(Renderer RR in RingRenderers)
			RR.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, val*0.2f));
	}
}
