/*
 * Runs stage one. Each frame it scrolls a bank-side scenery object in a repeating loop. A
 * coroutine timeline starts the stage music and later spawns the boss, giving it this manager.
 * Handlers for spell start, spell end and finish show or hide the spell backdrop. The finish path
 * opens a talk scene after a delay, and EndTalk clears the stage.
 */
using UnityEngine;
using System.Collections;

public class Stage1 : BaseStageManager {

	[SerializeField]
	private GameObject Aya;
	[SerializeField]
	private GameObject BankSideObject;

	private Vector3 BankSideFirstPosition;
	private bool BankSideST;
	private bool BankSideEN;

	[SerializeField]
	private SpellBackEffectController AyaSBEC;


	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start () 
	{
		base.Start();

		// This position is captured before Begin enables scrolling, so BankSideMove can restore
		// the original x and y on every wrap.
		BankSideFirstPosition = BankSideObject.transform.position;




		Begin();
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update();

		if(BankSideST) BankSideMove();



	}

	protected override IEnumerator MainThread()
	{
		yield return 1.0f;
		AudioManager.PlaySound("1-Way", true);
		yield return 106.0f;


		GameObject obj = Instantiate(Aya, new Vector3(-8, 6, 0), Quaternion.identity) as GameObject;
		BaseBoss BBAya = obj.GetComponent<BaseBoss>();
		BBAya.StageManager = this;

		yield break;
	}


	void AyaSpellStart()
	{

		ChangeBurnColorStrength(1f, 1f);
		AyaSBEC.Appear(1f);
	}

	void AyaSpellEnd()
	{

		// Spell end fades out in 0.2 and takes the burn color strength down to zero.
		ChangeBurnColorStrength(0.2f, 0.0f);
		AyaSBEC.Disappear(0.2f);
	}

	void AyaFinish()
	{
		StartCoroutine(Stage1FinishThread());
	}

	IEnumerator Stage1FinishThread()
	{
		// Waits 1.5 s after AyaFinish starts this coroutine, then opens the STAGE1_FINISH talk
		// scene and passes this object to it.
		yield return new WaitForSeconds(1.5f);

		TalkSceneManager.StartTalkScene(TalkSceneManager.eTalkScene.STAGE1_FINISH, this.gameObject, true);
	}

	void EndTalk()
	{
		STGManager.StageClear();
	}



	void BankSideMove()
	{
		BankSideObject.transform.position = BankSideObject.transform.position + new Vector3(0, 0, -GameMaster.dt * 2.0f);
		
		if(BankSideEN == false)
		{
			if(BankSideObject.transform.position.z < -16.0f)
			{
				// This is the same wrap as a looping passage, but at -16 and at 2 units per dt. At
				// z -16.5 the object returns to z -0.5, keeping the overshoot.
				float delta = BankSideObject.transform.position.z + 16.0f;
				
				Vector3 V = new Vector3(BankSideFirstPosition.x, BankSideFirstPosition.y, 0.0f);
				
				BankSideObject.transform.position = V + Vector3.forward * delta;
				
			}
		}
		
		if(BankSideEN)
		{
			if(BankSideObject.transform.position.z < -16.0f)
			{
				Object.Destroy(BankSideObject.gameObject);
			}
		}
	}

	void Begin()
	{
		// Every child is switched on before scrolling begins, so the scenery shows in full from
		// the first moving frame.
		foreach(Transform childObj in BankSideObject.transform)
		{
			childObj.gameObject.SetActive(true);
		}
		BankSideST = true;
	}

}
