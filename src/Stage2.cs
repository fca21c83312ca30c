/*
 * Runs stage two. A coroutine timeline starts the music, changes from the lake scenery to the gate
 * scenery, and later spawns the boss. The change uses iTween value tweens that feed two callbacks,
 * which write the camera's GlobalFog density and start distance. Camera sway in Update is switched
 * on only once the gate scene is active. On finish it waits, stops the boss music and clears the
 * stage without a talk scene.
 */
using UnityEngine;
using System.Collections;

public class Stage2 : BaseStageManager {

	[SerializeField]
	private GameObject Meirin;

	[SerializeField]
	private GameObject LakeScene;

	[SerializeField]
	private GameObject LakeDustStorm;

	[SerializeField]
	private GameObject GateScene;

	private GlobalFog FG;

	private float CameraRotTime;

	private bool CameraRotEnable;

	[SerializeField]
	private SpellBackEffectController MeirinSBEC;


	protected override void Awake()
	{
		base.Awake();
		// The fog component on the slide camera is fetched once here. Only the two iTween update
		// callbacks at the bottom write to it.
		FG = SlideMainCamera.GetComponent<GlobalFog>();
	}



	protected override void Update ()
	{
		base.Update();


		if(CameraRotEnable) CameraRot();


	}


	void MeirinSpellStart()
	{

		ChangeBurnColorStrength(1f, 1f);
		MeirinSBEC.Appear(1f);
	}

	void MeirinSpellEnd()
	{

		ChangeBurnColorStrength(0.2f, 0.0f);
		MeirinSBEC.Disappear(0.2f);
	}

	void MeirinFinish()
	{
		StartCoroutine(Stage2FinishThread());
	}

	IEnumerator Stage2FinishThread()
	{
		// Waits 4 s after MeirinFinish before stopping the boss track and clearing the stage.
		yield return new WaitForSeconds(4.0f);

		AudioManager.StopSound("2-Boss", 0.5f);
		STGManager.StageClear();
	}

	protected override IEnumerator MainThread()
	{
		AudioManager.PlaySound("2-Way", false);
		yield return 120.0f;

		StartCoroutine(ChangeToGateScene());

		yield return 150.0f;


		GameObject MeirinIns = Instantiate(Meirin, new Vector3(3, 8, 0), Quaternion.identity) as GameObject;
		BaseBoss BBMeirin =  MeirinIns.GetComponent<BaseBoss>();
		BBMeirin.StageManager = this;

		yield break;
	}

	void CameraRot()
	{
		Quaternion Q;
		Q = new Quaternion();

		// The pitch swings 2.5 degrees at 0.4 times the time rate, and the yaw swings 1 degree at
		// the full rate. The timer keeps accumulating, so the sway never restarts.
		Q.eulerAngles = new Vector3(2.5f * Mathf.Sin(0.4f * CameraRotTime), Mathf.Sin(CameraRotTime), 0);
		SlideMainCamera.transform.localRotation = Q;
		CameraRotTime += GameMaster.dt;
	}


	IEnumerator ChangeToGateScene()
	{
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, "to", 1.0f, "time", 2f, "onupdate", "UpdateGlobalFogStartDistance"));
		// Density rises from 0.02 to 0.3 over 3 s through UpdateGlobalFogDensity.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.02f, "to", 0.3f, "time", 3f, "onupdate", "UpdateGlobalFogDensity"));
		yield return new WaitForSeconds(2.0f);
		// The two waits total 3 s, which matches the density tween, so what follows happens once
		// the fog has reached its thickest value of 0.3.
		yield return new WaitForSeconds(1.0f);
		LakeDustStorm.GetComponent<ParticleEmitter>().emit = false;
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, "to", 8.0f, "time", 2f, "onupdate", "UpdateGlobalFogStartDistance"));
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.3f, "to", 0.09f, "time", 2f, "onupdate", "UpdateGlobalFogDensity"));
		// The lake and gate scenes are swapped while the fog is still thick and the clearing
		// tweens have just begun. Camera sway starts only with the gate scene.
		LakeScene.SetActive(false);
		{
			GateScene.SetActive(true);

			CameraRotEnable = true;

		}

	}

	void UpdateGlobalFogDensity(float val)
	{
		FG.globalDensity = val;
	}

	void UpdateGlobalFogStartDistance(float val)
	{
		FG.startDistance = val;
	}



}
