/*
 * Displays an integer on a TextMesh, zero-padded to DefaultFigure digits, either at once or by
 * counting toward a target over time, and can pulse its scale back to normal with iTween.
 */
using UnityEngine;
using System.Collections;

public class ScoreController : MonoBehaviour {

	[SerializeField] private int
		DefaultFigure = 1;

	private int
		CurrentScore;

	private TextMesh
		TM;

	private bool
		DoubleEffectCheck = true;

	private Vector3
		DefaultScale;

	// Use this for initialization
	void Awake() {

		TM = GetComponent<TextMesh>();

		DefaultScale = transform.localScale;
	}

	// Update is called once per frame
	void Start() { }
	void Update() {
		// Reset every frame, so ScaleEffect runs at most once per frame.
		DoubleEffectCheck = true;
	}

	public void NumberUpdate(int val) {

		// Cancels any running count so that it cannot overwrite this value on a later frame.
		StopCoroutine("SmoothNumberThread");

		CurrentScore = val;
		TM.text = CurrentScore.ToString().PadLeft(DefaultFigure, '0');
	}

	private void privateNumberUpdate(int val) {

		CurrentScore = val;
		TM.text = CurrentScore.ToString().PadLeft(DefaultFigure, '0');
	}

	public void SmoothNumberUpdate(int val, float time) {

		StopCoroutine("SmoothNumberThread");
		StartCoroutine("SmoothNumberThread", new SMstr(val, time));
	}

	public void ScaleEffect(float Scale, float time) {

		if (DoubleEffectCheck) {
			DoubleEffectCheck = false;

			transform.localScale = DefaultScale * Scale;

			// Animates from Scale down to 1, and UpdateScale applies each intermediate value to
			// the default scale.
			iTween.ValueTo(gameObject, iTween.Hash("from", Scale,
																						 "to", 1.0f,
																						 "time", time,
																						 "onupdate", "UpdateScale",
																						 "easetype", iTween.EaseType.easeInSine));
		}
	}

	private void UpdateScale(float value) {
		transform.localScale = DefaultScale * value;
	}


	private struct SMstr {
		public int num;
		public float time;

		public SMstr(int num, float time) {
			this.num = num;
			this.time = time;
		}
	}
	
	private IEnumerator SmoothNumberThread(SMstr SMs) {

		float time = 0;
		// Interpolates from the value shown at the start; for example, going from 100 to 200 over
		// 0.5 s shows 150 at 0.25 s.
		int tmpScore = CurrentScore;

		while (time < SMs.time) {
			yield return null;

			privateNumberUpdate((int)((SMs.num - tmpScore) * (time / SMs.time)) + tmpScore);

			time += GameMaster.dt;
		}

		// Ensures the exact target is shown after the loop's last truncated step.
		privateNumberUpdate(SMs.num);
	}
}
