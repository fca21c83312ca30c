/*
 * Plays a bomb attack. Awake finds the effect children by name, and Do starts MainThread, which
 * charges for 0.5 s, fires, and restores the player about 0.8 s after firing. It starts
 * EmitMagicRing for the rings and DamageThread for timed damage. BPU must be set through SetPlayer
 * before Do, because MainThread reads it.
 */
using UnityEngine;
using System.Collections;

public class ThunderSparkController : MonoBehaviour 
{
	private BasePlayerUnit BPU;
	private float PlayerSpeed;
	private float PlayerLowSpeed;

	private GameObject Charge;
	private GameObject Charge2;
	private GameObject BlackThunder;
	private GameObject Spark;
	private GameObject BlackSpark;
	private GameObject ShockWave;
	/// <summary>
	/// Filled from the children 1MR to 4MR. All four must exist, because both coroutines index
	/// every slot.
	/// </summary>
	private GameObject[] MagicRingAry = new GameObject[4];


	private void Awake()
	{
		for(int i=0; i<transform.childCount; i++)
		{
			switch(transform.GetChild(i).name)
			{
			case "Charge":
				Charge= transform.GetChild (i).gameObject;
				break;
			case "Charge2":
				Charge2= transform.GetChild (i).gameObject;
				break;
			case "BlackThunder":
				BlackThunder= transform.GetChild (i).gameObject;
				break;
			case "Spark":
				Spark= transform.GetChild (i).gameObject;
				break;
			case "BlackSpark":
				BlackSpark= transform.GetChild (i).gameObject;
				break;
			case "ShockWave":
				ShockWave= transform.GetChild (i).gameObject;
				break;
			case "1MR":
				MagicRingAry[0]= transform.GetChild (i).gameObject;
				break;
			case "2MR":
				MagicRingAry[1]= transform.GetChild (i).gameObject;
				break;
			case "3MR":
				MagicRingAry[2]= transform.GetChild (i).gameObject;
				break;
			case "4MR":
				MagicRingAry[3]= transform.GetChild (i).gameObject;
				break;
			}
		}
	}
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void Do()
	{
		// Each call starts a new run, and nothing here stops an earlier one.
		StartCoroutine ("MainThread");
	}

	//メインスレッド
	private IEnumerator MainThread()
	{
		AudioManager.PlaySound ("ThunderSparkCharge", false);
		STGManager.TransBackBlackAlpha (0.77f, 0.5f);
		// The player slows to 80 percent while charging. The end restores the speed stored by
		// SetPlayer, so any change made in between is overwritten.
		BPU.Speed = PlayerSpeed * 0.8f;

		Charge.particleSystem.Play ();
		Charge2.particleSystem.Play ();

		STGManager.ShakeCamera (0.06f,0.06f,1.5f, ShakeOrder.easeType.InSine, false);

		StartCoroutine ("EmitMagicRing");
		yield return new WaitForSeconds (0.5f);

		// Enemies are destroyed at the moment of firing, 0.5 s into the run.
		STGManager.EnemyDestroy (null, 0);
		AudioManager.PlaySound ("ThunderSparkFire1", false);
		// This shake starts at full strength and dies away over 1.6 s (OutSine). The last flag
		// marks the order as static.
		STGManager.ShakeCamera (0.3f,0.6f,1.6f, ShakeOrder.easeType.OutSine, true);

		StartCoroutine ("DamageThread");
		Spark.particleSystem.Play ();
		Spark.SendMessage ("StartDecreaseAlpha");
		BlackSpark.particleSystem.Play ();
		BlackSpark.SendMessage ("StartDecreaseAlpha");
		ShockWave.particleSystem.Play ();

		BlackThunder.particleSystem.Play ();

		yield return new WaitForSeconds (0.5f);
		AudioManager.StopSound ("ThunderSparkCharge", 0.7f);
		// The rings are told to End 0.5 s after firing.
		for (int i=0; i<4; i++)
		{
			MagicRingAry [i].SendMessage ("End");
		}
		yield return new WaitForSeconds (0.3f);
		AudioManager.StopSound ("ThunderSparkFire1", 1f);

		BPU.Speed = PlayerSpeed;
		STGManager.TransBackBlackAlpha (0f, 0.4f);
	}

	private IEnumerator EmitMagicRing()
	{
		for (int i=0; i<4; i++) 
		{
			MagicRingAry [i].SetActive (true);
			MagicRingAry [i].SendMessage ("Begin");
			// The rings start 0.05 s apart, so the fourth begins 0.15 s after the first.
			yield return new WaitForSeconds (0.05f);
		}
	}

	private IEnumerator DamageThread()
	{
		// Six circles stacked upward from y 0 to 10, with radii growing from 1 to 2, form a column
		// that widens away from the origin.
		My_SSV_Collider.Info[] InfoList = new My_SSV_Collider.Info[6];
		InfoList[0] = new My_SSV_Collider.Info ();
		InfoList[0].Center = new Vector2 (0f, 0f);
		InfoList[0].Radius = 1f;
		InfoList[1] = new My_SSV_Collider.Info ();
		InfoList[1].Center = new Vector2 (0f, 2f);
		InfoList[1].Radius = 1.3f;
		InfoList[2] = new My_SSV_Collider.Info ();
		InfoList[2].Center = new Vector2 (0f, 4f);
		InfoList[2].Radius = 1.5f;
		InfoList[3] = new My_SSV_Collider.Info ();
		InfoList[3].Center = new Vector2 (0f, 6f);
		InfoList[3].Radius = 1.8f;
		InfoList[4] = new My_SSV_Collider.Info ();
		InfoList[4].Center = new Vector2 (0f, 8f);
		InfoList[4].Radius = 1.9f;
		InfoList[5] = new My_SSV_Collider.Info ();
		InfoList[5].Center = new Vector2 (0f, 10f);
		InfoList[5].Radius = 2f;

		// The first hit comes 1/30 s after firing and deals 3000.
		yield return new WaitForSeconds (1f/30f);
		DamageSphereFactory.CreateDamageSphere (this.transform.position, InfoList, 3000, STGManager.eEDamageType.BOMB_2);

		for (int i=0; i<11; i++) 
		{
			yield return new WaitForSeconds (0.05f);
			// 300 * (19 - i) * 3 / 10 equals 90 * (19 - i), so the 11 follow-up hits every 0.05 s
			// fall from 1710 to 810 in steps of 90.
			DamageSphereFactory.CreateDamageSphere (this.transform.position, InfoList, 300 * (19 - i)*3/10, STGManager.eEDamageType.BOMB_2);
		}
	}

	private void SetPlayer(BasePlayerUnit B)
	{
		BPU = B;
		// These values are recorded once here and used as the baseline for the slowdown and
		// restore.
		PlayerSpeed = BPU.Speed;
		PlayerLowSpeed = BPU.LowSpeed;

	}
}
