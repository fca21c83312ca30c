/*
 * Runs stage three. A passage loops toward the camera until a second boss has finished, then loops
 * three more times and stops. The passage then slows to rest while the shelf walls, pinned 106
 * units ahead of it, arrive and are clamped. At that point the passage is hidden, camera sway
 * begins and the final boss spawns. FrandleStart then spins the walls and moves the camera through
 * an endless up-and-down cycle. PatchouliEnd starts the extra loops and a coroutine that keeps two
 * generators alive until the passage has moved well past its loop point.
 */
using UnityEngine;
using System.Collections;

public class Stage3 : BaseStageManager {

	[SerializeField]
	private GameObject MainCamera;
	[SerializeField]
	private GameObject Passageway;

	private Vector3 PassagewayFirstPosition;
	private bool PassageWayEnd;
	private int PassageWayRepeat;
	private bool PassageWayEnableMove;
	private float PassageWaySpeed;

	[SerializeField]
	private GameObject ShelfWalls;
	private bool ShelfWallMoveEnable;

	private float CameraRotTime;
	private float ShelfWallRotSpeed;
	private Vector3 DefaultCameraPos;

	private bool CameraRotEnable;
	private bool FranBattleStart;
	private bool PatchouliFinish;
	private int AfterPatchouliLoopCount;

	private bool SlowDownFlag;

	[SerializeField]
	private GameObject Frandle;

	[SerializeField]
	private GameObject Patchouli;

	[SerializeField]
	private SpellBackEffectController FrandleSBEC;

	[SerializeField]
	private SpellBackEffectController PatchouliSBEC;

	[SerializeField]
	private GameObject SaidaisuGeneratorL;
	
	[SerializeField]
	private GameObject SaidaisuGeneratorR;



	protected override IEnumerator MainThread()
	{
		
		PassageWayEnableMove = true;
		// The speed starts at 5. After looping ends, the only other writer is
		// updatePassageWaySpeed, which eases it down to 0.
		PassageWaySpeed = 5.0f;
		AudioManager.PlaySound("3-Way", true);
		yield return null;
		yield return 70.0f;
		
		
		GameObject PatchouliIns = Instantiate(Patchouli, new Vector3(8, 3, 0), Quaternion.identity) as GameObject;
		BaseBoss BB = PatchouliIns.GetComponent<BaseBoss>();
		BB.StageManager = this;
		
		yield break;
	}

	void FrandleFinish()
	{
		StartCoroutine(Stage3FinishThread());
	}
	
	IEnumerator Stage3FinishThread()
	{
		yield return new WaitForSeconds(1.5f);
		
		TalkSceneManager.StartTalkScene(TalkSceneManager.eTalkScene.STAGE3_FINISH, this.gameObject, true);
	}
	
	void EndTalk()
	{
		AudioManager.StopSound("3-Boss", 1.0f);
		STGManager.StageClear();
	}


	protected override void Awake()
	{
		base.Awake();
		SlideCameraStrength = 0.3f;
	}

	protected override void Start () 
	{
		base.Start();
		PassagewayFirstPosition = Passageway.transform.position;

	}
	
	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();

		if(PassageWayEnableMove) PassagewayMove();
		if(ShelfWallMoveEnable && FranBattleStart) ShelfWallMove();

		if(CameraRotEnable)
		{
			CameraRot();


		}

	}



	void FrandleSpellStart()
	{
		
		ChangeBurnColorStrength(1f, 1f);
		FrandleSBEC.Appear(1f);
	}
	
	void FrandleSpellEnd()
	{
		
		ChangeBurnColorStrength(0.2f, 0.0f);
		FrandleSBEC.Disappear(0.2f);
	}
	
	void PatchouliSpellStart()
	{

		
		ChangeBurnColorStrength(1f, 1f);
		PatchouliSBEC.Appear(1f);
	}
	
	void PatchouliSpellEnd()
	{

		
		ChangeBurnColorStrength(0.2f, 0.0f);
		PatchouliSBEC.Disappear(0.2f);
	}


	IEnumerator Saidaisu_Thread()
	{

		yield return new WaitForSeconds(1f);

		{

			GameObject L_GeneIns = Instantiate(SaidaisuGeneratorL, new Vector3(1.6f, 6.5f, 0), Quaternion.identity) as GameObject;
			L_GeneIns.SendMessage("Initialize");
			GameObject R_GeneIns = Instantiate(SaidaisuGeneratorR, new Vector3(-1.6f, 6.5f, 0), Quaternion.identity) as GameObject;
			R_GeneIns.SendMessage("Initialize");

			// While the passage is looping it wraps at -20 and never reaches -28. The generators
			// therefore last until three loops after PatchouliEnd have run and the passage has
			// drifted on.
			while(Passageway.transform.position.z > -28.0f)
			{
				yield return null;
			}
			Destroy (L_GeneIns);
			Destroy (R_GeneIns);

		}


	}



	void PassagewayMove()
	{
		Passageway.transform.position = Passageway.transform.position + new Vector3(0, 0, -GameMaster.dt * PassageWaySpeed);

		// The shelf walls are re-pinned 106 units ahead of the passage every frame, so they ride
		// along with it until the clamp below stops the movement.
		ShelfWalls.transform.position = Passageway.transform.position + new Vector3(0, 0, 106);

		if(PassageWayEnd == false)
		{
			if(Passageway.transform.position.z < -20.0f)
			{
				// This is the same wrap as PassageWay. At z -20.4 the passage lands at z -0.4.
				float delta = Passageway.transform.position.z + 20.0f;
				
				Vector3 V = new Vector3(PassagewayFirstPosition.x, PassagewayFirstPosition.y, 0.0f);
				
				Passageway.transform.position = V + Vector3.forward * delta;

				PassageWayRepeat++;


				// Only loops completed after PatchouliEnd are counted here. The third one ends the
				// looping below.
				if(PatchouliFinish) AfterPatchouliLoopCount++;
			}
		}

		// The nested ifs act as one condition. Once PassageWayEnd is true this block can't run
		// again, so the shelf walls are activated only once.
		if(PatchouliFinish) if(!PassageWayEnd) if(AfterPatchouliLoopCount >= 3)
		{
			PassageWayEnd = true;

			ShelfWalls.SetActive(true);
		}

		if(SlowDownFlag == false) if(PassageWayEnd)
		{

			// The value -21 lies past the -20 wrap point, so this can only trigger after looping
			// has stopped, and SlowDownFlag limits it to a single trigger. The speed tween waits
			// out the 4.5 s camera tilt, then eases the speed from 5 to 0 over 7 s.
			if(Passageway.transform.position.z < -21.0f)
			{

				print("STOP");
				SlowDownFlag = true;

				iTween.RotateTo(MainCamera, iTween.Hash("x", 35f, "time", 4.5f, "easetype", iTween.EaseType.easeInOutSine));
				iTween.ValueTo(this.gameObject, iTween.Hash("from", 5.0f, "to", 0.0f, "time", 7f, "delay", 4.5f, "onupdate", "updatePassageWaySpeed", "easetype", iTween.EaseType.easeInSine));
			}
		}


		if(PassageWayEnd)
		{
			// The walls are 106 ahead, so this fires once the passage passes z -58. Clearing
			// PassageWayEnableMove stops PassagewayMove from being called, so Frandle spawns only
			// once.
			if(ShelfWalls.transform.position.z < 48.0f)
			{
				ShelfWalls.transform.position = new Vector3(ShelfWalls.transform.position.x, ShelfWalls.transform.position.y, 48);
				PassageWayEnableMove = false;

				Passageway.SetActive(false);

				CameraRotEnable = true;

				GameObject FrandleIns = Instantiate(Frandle, new Vector3(3, 8, 0), Quaternion.identity) as GameObject;
				BaseBoss BB = FrandleIns.GetComponent<BaseBoss>();
				BB.StageManager = this;
			}
		}
	}

	void updatePassageWaySpeed(float val)
	{
		PassageWaySpeed = val;
	}

	void ShelfWallMove()
	{
		// The spin rate comes from the tween in FrandleStart, which raises it from 0 to 8 over 4
		// s.
		ShelfWalls.transform.Rotate (new Vector3 (0, -GameMaster.dt * ShelfWallRotSpeed, 0));
	}

	void updateShelfWallRotSpeed(float val)
	{
		ShelfWallRotSpeed = val;
	}


	void CameraRot()
	{
		Quaternion Q;
		Q = new Quaternion();

		// This uses the same sway scheme as the other stages, with a 2.5 degree pitch at rate 0.3
		// and a 1.3 degree yaw at rate 0.7.
		Q.eulerAngles = new Vector3(2.5f * Mathf.Sin(0.3f * CameraRotTime), 1.3f * Mathf.Sin(0.7f * CameraRotTime), 0);
		SlideMainCamera.transform.localRotation = Q;
		CameraRotTime += GameMaster.dt;
	}

	public void FrandleStart()
	{
		FranBattleStart = true;
		ShelfWallMoveEnable = true;
		// These tweens run in parallel. The walls slide to z 44 over 3 s while the camera climbs
		// to y 28 and turns, and the wall spin speeds up.
		iTween.MoveTo(ShelfWalls, iTween.Hash("z", 44f, "time", 3f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.MoveTo(MainCamera, iTween.Hash("y", 28f, "time", 6.5f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.RotateTo(MainCamera, iTween.Hash("x", 43f, "time", 3.5f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.RotateTo(MainCamera, iTween.Hash("y", -61f, "time", 5.5f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, "to", 8.0f, "time", 4f, "onupdate", "updateShelfWallRotSpeed", "easetype", iTween.EaseType.easeInSine));

		// The coroutine is started by name, so it can also be stopped by that name.
		StartCoroutine("UpDown");

	}

	public void PatchouliEnd()
	{
		PatchouliFinish = true;

		StartCoroutine (Saidaisu_Thread ());
	}


	IEnumerator UpDown()
	{
		// The 6.7 s wait lets the 6.5 s climb to y 28 finish before the cycle takes over the
		// camera height.
		yield return new WaitForSeconds(6.7f);
		while(true)
		{
			iTween.MoveTo(MainCamera, iTween.Hash("y", 19f, "time", 4.5f, "easetype", iTween.EaseType.easeInOutSine));
			yield return new WaitForSeconds(4.6f);
			iTween.MoveTo(MainCamera, iTween.Hash("y", 25f, "time", 3.5f, "easetype", iTween.EaseType.easeInOutSine));
			yield return new WaitForSeconds(3.6f);
			iTween.MoveTo(MainCamera, iTween.Hash("y", 28f, "time", 4.5f, "easetype", iTween.EaseType.easeInOutSine));
			yield return new WaitForSeconds(4.6f);
			iTween.MoveTo(MainCamera, iTween.Hash("y", 21f, "time", 5.5f, "easetype", iTween.EaseType.easeInOutSine));
			yield return new WaitForSeconds(5.6f);
			iTween.MoveTo(MainCamera, iTween.Hash("y", 27f, "time", 5f, "easetype", iTween.EaseType.easeInOutSine));
			yield return new WaitForSeconds(5.1f);
		}
	}



}
