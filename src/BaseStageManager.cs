/*
 * Runs a stage script: a subclass supplies MainThread, Start creates that iterator, and each
 * Update steps it through MicroThreadUpdate. The iterator can yield a float stage time, and it is
 * not resumed before StageTime reaches that time. StageTime grows by GameMaster.dt only while the
 * static progress flag is set, and static setters let other code pause the clock or move it. Each
 * frame also slides the main camera sideways with the player's x position.
 */
using UnityEngine;
using System.Collections;

public abstract class BaseStageManager : MonoBehaviour 
{
	[SerializeField] protected GameObject SlideMainCamera;
	[SerializeField] protected int StageGizmoLength = 120;
	protected float SlideCameraStrength = 0.1f;

	private float StageStartTime;
	public static float StageTime = 0;

	//メソッド
	//--------------
	protected abstract IEnumerator MainThread();
	
	//基底メソッド
	//----------------
	protected virtual void Awake()
	{
		// StageTime and EnableStageProgress are static, so they keep their values across stages
		// until they are reset here and in Start.
		StageTime = 0.0f;
		EnableStageProgress = false;
		NextReturnTime = null;
	}
	
	protected virtual void Start()
	{
		StageStartTime = GameMaster.NowFrameTime;
		StageTime = 0.0f;
		EnableStageProgress = true;
		NextReturnTime = null;
		ScoreManager.ResetFinalRate();

		// The iterator is only created here; its first step runs in the first Update.
		microthread = MainThread ();
	}
	
	protected virtual void Update()
	{
		// The offset is player x times 0.1 times (10 - STGScreenSizeX) / 2.5. For example, x = 2
		// with a screen size of 7.5 gives 0.2, and a screen size of 10 gives no slide.
		SlideMainCamera.transform.localPosition
			= Vector3.right * STGManager.PlayerPosition.x * SlideCameraStrength * (10f - STGManager.STGScreenSizeX) / 2.5f;
		
		//ステージ時間更新
		if(EnableStageProgress)
		{
			StageTime += GameMaster.dt;
		}
		
		//マジックワードでステージメソッド用のマイクロスレッド実行
		MicroThreadUpdate();
	}
	
	private static bool EnableStageProgress;
	
	private System.Collections.IEnumerator microthread;
	
	private float? NextReturnTime;
	
	public void MicroThreadUpdate()
	{
		if (microthread != null) 
		{
			// NextReturnTime is an absolute stage time, so yielding 5f waits until StageTime
			// reaches 5. A null or non-float yield resumes next frame; so does an int yield such
			// as 5, because "as float?" turns a boxed int into null.
			if(NextReturnTime == null || NextReturnTime <= StageTime)
			{
				if(!microthread.MoveNext())
				{
					// Clearing the iterator means a finished thread is never stepped again.
					microthread = null;
				}
				else
				{
					NextReturnTime = microthread.Current as float?;
				}
			}
		}
	}

	public static void SetStageProgression(bool value)
	{
		EnableStageProgress = value;
	}
	
	public static void SetStageTime(float time)
	{
		StageTime = time;
	}
	
	protected void ChangeBurnColorStrength(float time, float val)
	{
		STGManager.ChangeBurnStrength (time, val);
	}
	
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawLine (new Vector3(5.0f, 5.0f,0f), new Vector3(5.0f, 5.0f, StageGizmoLength));
		Gizmos.DrawLine (new Vector3(5.0f, -5.0f,0f), new Vector3(5.0f, -5.0f, StageGizmoLength));
		
		Gizmos.DrawLine (new Vector3(-5.0f, 5.0f,0f), new Vector3(-5.0f, 5.0f, StageGizmoLength));
		Gizmos.DrawLine (new Vector3(-5.0f, -5.0f,0f), new Vector3(-5.0f, -5.0f, StageGizmoLength));
		
		// Draws a 10 by 10 square every 30 units of z. A length of 120 gives squares at 0, 30, 60,
		// 90 and 120.
		for(int i=0;i<=StageGizmoLength;i+=30)
		{
			Gizmos.DrawWireCube (new Vector3(0,0,i),new Vector3(10,10,0));
		}
	}
}
