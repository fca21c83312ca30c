/*
 * Runs stage four as a sequence of phases selected by StageStatus in Update. First the camera
 * descends a looping shaft while yawing. The timeline then thickens the fog, swaps to a corridor
 * and moves the camera along it, wrapping a few times before slowing and stopping. At the stop the
 * boss spawns. RemiliaStart then spins the boss room and, after a delay, makes the camera bob and
 * swing. Fog and speed changes use iTween value tweens that feed the small update callbacks at the
 * bottom.
 */
using UnityEngine;
using System.Collections;

public class Stage4 : BaseStageManager {

	[SerializeField]
	private GameObject MainCamera;

	[SerializeField]
	private GameObject DownWay;
	
	[SerializeField]
	private GameObject RemiWay;
	
	[SerializeField]
	private GameObject RemiRoom;

	private GlobalFog FG;

	[SerializeField]
	private GameObject Remilia;

	[SerializeField]
	private SpellBackEffectController RemiliaSBEC;




	public float DownSpeed = 8.0f;
	/// <summary>
	/// The phase only moves forward. At 0 Update runs DownWayMove, at 1 RemiWayMove, at 2 nothing,
	/// and at 3 RemiRoomMove. ChangeToRemiWay, RemiWayMove and RemiliaStart set it in that order.
	/// </summary>
	private int StageStatus;

	public float DownRotSpeed = 80.0f;




	private int RemiWayRepeat;
	public float RemiWaySpeed = 5.0f;
	private bool RemiWayStopFlag;
	
	public float RemiRoomRotSpeed;
	

	public float StageBackTime;
	
	
	public float RemiRoomFuriSP;
	public float RemiRoomFuriST;
	
	public float RemiRoomUDSP;
	public float RemiRoomUDST;
	
	private bool UDEnable;


	protected override void Awake()
	{
		base.Awake();
		SlideCameraStrength = 0.3f;
		FG = SlideMainCamera.GetComponent<GlobalFog>();


	}

	protected override void Start () 
	{		
		base.Start();


		
	}
	
	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();

		switch(StageStatus)
		{
		case 0:
			DownWayMove();
			break;

		case 1:
			RemiWayMove();
			break;

		case 2:
			break;

		case 3:
			RemiRoomMove();
			break;
		}

	}
	void RemiliaSpellStart()
	{
		
		ChangeBurnColorStrength(1f, 1f);
		RemiliaSBEC.Appear(1f);
	}
	
	void RemiliaSpellEnd()
	{
		
		ChangeBurnColorStrength(0.2f, 0.0f);
		RemiliaSBEC.Disappear(0.2f);
	}

	void RemiliaFinish()
	{
		StartCoroutine(Stage4FinishThread());
	}

	IEnumerator Stage4FinishThread()
	{
		yield return new WaitForSeconds(4.0f);
		
		AudioManager.StopSound("4-Boss", 1.0f);
		STGManager.StageClear();
	}



	protected override IEnumerator MainThread()
	{
		yield return 1.0f;
		AudioManager.PlaySound("4-Way", false);
		yield return 90.0f;
		
		// The descent is ended from the timeline here, which triggers the fog and scene change.
		DownWayFinish();

		yield return 8.0f;

		yield break;
	}




	  void DownWayMove()
	{
		// The yaw rate follows a sine of elapsed time. With DownRotSpeed 80 it is 0 at the start
		// and peaks at 80 when StageBackTime is about 15.7. The rate is taken before the timer
		// advances.
		float delta = DownRotSpeed * Mathf.Sin(StageBackTime * 0.1f);
		StageBackTime += GameMaster.dt;

		MainCamera.transform.position = MainCamera.transform.position + new Vector3(0, -GameMaster.dt * DownSpeed, 0);

		MainCamera.transform.Rotate(0, GameMaster.dt * delta, 0, Space.World);

		// Jumping up 20 when the camera drops below 25 keeps it looping in the 25 to 45 band. For
		// example, y 24.9 becomes 44.9.
		if(MainCamera.transform.position.y < 25.0f)
		{
			MainCamera.transform.position = MainCamera.transform.position + new Vector3(0, 20.0f, 0);
		}

	}

	public void DownWayFinish()
	{
		StartCoroutine(ChangeToRemiWay());
	}

	IEnumerator ChangeToRemiWay()
	{
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 24.0f, "to", 1.0f, "time", 3f, "onupdate", "UpdateGlobalFogStartDistance"));
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.1f, "to", 0.8f, "time", 5f, "onupdate", "UpdateGlobalFogDensity"));
		// The swap below happens only after this 5 s wait, when the density has finished rising to
		// 0.8. The clearing tweens start in the same frame as the swap.
		yield return new WaitForSeconds(5.0f);
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, "to", 16.0f, "time", 8f, "onupdate", "UpdateGlobalFogStartDistance"));
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.8f, "to", 0.01f, "time", 3f, "onupdate", "UpdateGlobalFogDensity", "easetype", iTween.EaseType.easeOutSine));
		
		
		
		DownWay.SetActive(false);
		RemiWay.SetActive(true);
		
		StageStatus = 1;
		
		// The camera is reset for the corridor with a 45 degree pitch. RemiWayMove then advances
		// it along z.
		MainCamera.transform.localRotation = Quaternion.Euler(new Vector3(45, 0, 0));
		MainCamera.transform.position = new Vector3(0, -27.5f, -2);
		
	}

	void RemiWayMove()
	{
		MainCamera.transform.position = MainCamera.transform.position + new Vector3(0, 0, GameMaster.dt * RemiWaySpeed);
		
		// Each time the camera passes z 100 it is pulled back 96 units, at most three times, and
		// the first wrap activates the boss room. For example, z 100.2 becomes 4.2. After the
		// third wrap the camera continues toward the stop at 188.
		if(RemiWayRepeat < 3)
		{
			if(MainCamera.transform.position.z > 100.0f)
			{
				MainCamera.transform.position = MainCamera.transform.position - new Vector3(0, 0, 96.0f);
				RemiWayRepeat++;
				
				if(RemiWayRepeat == 1) RemiRoom.SetActive(true);
				
			}
		}
		
		if(RemiWayStopFlag == false)
		{
			if(MainCamera.transform.position.z > 167.0f)
			{
				RemiWayStopFlag = true;
				// The tween starts from whatever the speed is at that moment and eases it to 1
				// over 5 s. The flag keeps the tween from being restarted every frame.
				iTween.ValueTo(this.gameObject, iTween.Hash("from", RemiWaySpeed, "to", 1.0f, "time", 5f, "onupdate", "UpdateRemiWaySpeed", "easetype", iTween.EaseType.easeInSine));
			}
		}

		if(MainCamera.transform.position.z > 188.0f)
		{
			Vector3 V = MainCamera.transform.position;
			V.z = 188.0f;
			MainCamera.transform.position = V;

			// Setting status 2 stops RemiWayMove from running again, so the clamp, boss spawn and
			// corridor hiding happen once.
			StageStatus = 2;
			GameObject RemiIns = Instantiate(Remilia, new Vector3(-1, 8, 0), Quaternion.identity) as GameObject;
			BaseBoss Remi = RemiIns.GetComponent<BaseBoss>();
			Remi.StageManager = this;


			RemiWay.SetActive(false);
			





		}
	}

	public void RemiliaStart()
	{
		StageStatus = 3;
		StartCoroutine(RemiRoomThread());
	}
	
	void RemiRoomMove()
	{
		RemiRoom.transform.Rotate(0, RemiRoomRotSpeed * GameMaster.dt, 0, Space.World);
		
		if(UDEnable)
		{
			Vector3 V = MainCamera.transform.localPosition;
			// The height oscillates around -31, the y that RemiRoomThread's move tween ends on.
			// StageBackTime was reset to 0, so the bob starts from the centre without a jump. The
			// yaw swings by RemiRoomFuriST, and pitch and roll are kept.
			V.y = -31.0f + RemiRoomUDST * Mathf.Sin(StageBackTime * RemiRoomUDSP);
			MainCamera.transform.localPosition = V;
			MainCamera.transform.localRotation = Quaternion.Euler(new Vector3(MainCamera.transform.localRotation.eulerAngles.x, RemiRoomFuriST * Mathf.Sin(StageBackTime * RemiRoomFuriSP), MainCamera.transform.localRotation.eulerAngles.z));
			
			
			StageBackTime += GameMaster.dt;
		}
		
	}
	
	IEnumerator RemiRoomThread()
	{
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, "to", -12f, "time", 4f, "onupdate", "UpdateRemiRoomRotSpeed", "easetype", iTween.EaseType.easeInSine));
		iTween.RotateTo(MainCamera, iTween.Hash("x", 35f, "time", 4.5f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.MoveTo(MainCamera, iTween.Hash("y", -31f, "time", 2.5f, "easetype", iTween.EaseType.easeInOutSine));
		// The timer is reset because DownWayMove advanced the same timer earlier.
		StageBackTime = 0.0f;
		
		// The 4.6 s wait lets the 4.5 s tilt and the 2.5 s move finish before RemiRoomMove starts
		// writing the camera height and yaw.
		yield return new WaitForSeconds(4.6f);
		
		UDEnable = true;
	}



	void UpdateRemiWaySpeed(float val)
	{
		RemiWaySpeed = val;
	}
	
	void UpdateRemiRoomRotSpeed(float val)
	{
		RemiRoomRotSpeed = val;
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
