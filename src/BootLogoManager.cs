/*
 * Shows a boot logo that fades in to half alpha over 1 s, holds, fades out over 0.5 s, then loads
 * the title loading scene. The alpha is written to the material's _TintColor.
 */
using UnityEngine;
using System.Collections;

public class BootLogoManager : MonoBehaviour
{
	public MeshRenderer MRer;

	void Start () {
		// Starts invisible so the logo doesn't flash before the fade-in.
		updateLogoAlpha(0f);
		StartCoroutine(MainThread());
	}

	IEnumerator MainThread()
	{
		yield return new WaitForSeconds(0.1f);

		//フェードイン
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 0.5f, "time", 1f, "onupdate", "updateLogoAlpha", "easetype", iTween.EaseType.easeOutSine));

		yield return new WaitForSeconds(1.8f);

		//フェードアウト
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.5f, "to", 0.0f, "time", 0.5f, "onupdate", "updateLogoAlpha", "easetype", iTween.EaseType.easeInSine));

		yield return new WaitForSeconds(0.5f);

		//タイトルシーンへ移行
		Application.LoadLevel("TitleLoadScene");
	}

	void updateLogoAlpha(float value)
	{
		Color logoColor = new Color(0.5f, 0.5f, 0.5f, value);
		MRer.material.SetColor("_TintColor", logoColor);
	}
}
