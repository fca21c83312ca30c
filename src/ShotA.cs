/*
 * A pooled bullet. ResetShotAProperty readies a sleeping object, SetFirstShotData stores an init
 * task and an optional delay, SetShotData and AddShot queue timed tasks, and FireShot launches it.
 * FireShotExec activates the object and runs the init task. It enables movement and collision at
 * once, or after the create-effect animation. Each MyUpdate call then runs the tasks that are due,
 * checks the kill time, runs the unique actions and moves the bullet. Delete clears the tasks,
 * deletes unreleased children and, after any dead effect, deactivates the object and marks it as
 * sleeping in the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShotA : BaseShot
{
	[System.Serializable]
	public class CShotGraphic
	{
		public Sprite[] MainSprite;
		public float AnimeTimeSpan = 0.1f;
	}

	public enum SDType
	{
		PLAYER,
		ABSOLUTE,
		SEQUENCE
	}

	public delegate void dgUniqueAction();

	/// <summary>
	/// ExecTasks runs a task once the shot's LivingTime reaches its DoTime. Delete treats the flag
	/// as marking a task that holds a child shot.
	/// </summary>
	public abstract class UTask
	{
		public float DoTime;
		
		public bool IsCSetShotDataTask = false;
		protected ShotA Shot;
		
		public abstract void Do();
		public UTask(ShotA parent)
		{
			Shot = parent;
		}
	}

	//セッティング
	//------------------
	[SerializeField] public ShotAInfo ShotInformationPrefab;

	//動作
	//-------
	public float Aceleration;
	public float AngularVelocity;
	
	/// <summary>
	/// Move clamps Speed between these two limits. CSetShotDataTask sets them to plus and minus
	/// 1000 and may narrow one side.
	/// </summary>
	private float MaxSpeed = 1000f;
	private float MinSpeed;

	/// <summary>
	/// When this is non-null, FireShot waits this many seconds through Invoke before calling
	/// FireShotExec.
	/// </summary>
	private System.Nullable<float> waitDelaytime;

	private bool CreateEffectEnabled = false;
	private bool MoveCreateEffecting = false;
	
	/// <summary>
	/// killCheck deletes the shot once LivingTime reaches this value; null means no limit.
	/// </summary>
	private System.Nullable<float> KillTime = null;
	private bool KillWithEffect = true;
	private IList<UTask> TaskList = new List<UTask>();
	
	/// <summary>
	/// Set by SetFirstShotData and never queued. FireShot and FireShotExec call Do on it directly,
	/// so SetFirstShotData must come before FireShot.
	/// </summary>
	private UTask InitTask;

	public bool IsGlazed = false;
	
	//アニメーション
	//-------
	[SerializeField] public CShotGraphic ShotGraphic;

	private SpriteRenderer SRer;
	private My_SSV_Collider SSV;
	public bool SleepingInPool = false;
	
	private bool IsLivingAsBullet = false;
	private bool IsMoveEnabled = false;
	private bool IsDeleteCalled = false;
	private int animeFrame = 0;
	
	[HideInInspector] public BulletCreateEffect csBulletCreateEffect;
	[HideInInspector] public BulletDeadEffect csBulletDeadEffect;
	[HideInInspector] public TrailRenderer BulletTrailRenderer;
	
	[SerializeField] private GameObject BulletTrailPrefab;
	
	public dgUniqueAction UniqueAction;
	private CUniqueAction m_CUniqueAction;

	public void SetUniqueAction(CUniqueAction c)
	{
		m_CUniqueAction = c;
		m_CUniqueAction.Shot = this;
	}

	protected override void Awake()
	{
		base.Awake ();
		
		SRer = gameObject.GetComponent<SpriteRenderer> ();
		SSV = gameObject.GetComponent<My_SSV_Collider> ();
		
		// Child objects are matched by exact name. The effect children must exist, because
		// ResetShotAProperty resets both effects.
		for (int i=0; i<myTransform.childCount; i++) 
		{
			switch (myTransform.GetChild(i).name)
			{
			case "BulletCreateEffect":
				csBulletCreateEffect = myTransform.GetChild(i).gameObject.GetComponent<BulletCreateEffect>();
				break;
			case "BulletDeadEffect":
				csBulletDeadEffect = myTransform.GetChild(i).gameObject.GetComponent<BulletDeadEffect>();
				break;
			case "BulletTrail":
				BulletTrailRenderer = myTransform.GetChild(i).gameObject.GetComponent<TrailRenderer>();
				break;
			}
		}
	}
	
	public void ResetShotAProperty(float eDeleteOverField, Sprite[] SpriteAry, float AnimeSpan)
	{
		DeleteOverField = eDeleteOverField;
		// The sprites are copied into a new array, and SpriteAry needs at least one element
		// because index 0 is read.
		ShotGraphic.MainSprite = new Sprite[SpriteAry.Length];
		
		for (int i=0; i<SpriteAry.Length; i++) 
		{
			ShotGraphic.MainSprite[i] = SpriteAry[i];
		}
		
		SRer.sprite = ShotGraphic.MainSprite [0];
		ShotGraphic.AnimeTimeSpan = AnimeSpan;
		
		// The shot stays hidden and non-colliding until BulletEnable runs.
		SRer.enabled = false;
		SSV.CollideEnabled = false;
		
		Speed = 0;
		Angle = 0f;
		Aceleration = 0f;
		AngularVelocity = 0f;
		MaxSpeed = 1000;
		MinSpeed = 0;
		
		waitDelaytime = null;
		KillTime = null;
		KillWithEffect = true;
		animeFrame = 0;
		LivingTime = 0;
		IsLivingAsBullet = false;
		IsMoveEnabled = false;
		IsDeleteCalled = false;
		CreateEffectEnabled = false;
		MoveCreateEffecting = false;
		
		
		csBulletDeadEffect.ResetAnimation ();
		csBulletCreateEffect.ResetAnimation ();
		
		UniqueAction = null;
		m_CUniqueAction = null;
		IsGlazed = false;

		// This clears a pending deletion so it does not carry over into the next firing.
		DeleteBook = false;
		NoDelayInit = false;
	}
	
	public void MyUpdate()
	{
		// Tasks, the kill check and unique actions run only after BulletEnable. Movement can start
		// earlier when MoveCreateEffecting is set.
		if(IsLivingAsBullet)
		{
			TimeUpdate();
			ExecTasks();
			killCheck();
			if(UniqueAction != null)
			{
				UniqueAction();
			}
			if(m_CUniqueAction != null)
			{
				m_CUniqueAction.MicroThreadUpdate();
			}
		}
		
		if(IsMoveEnabled)
		{
			Move ();
		}
	}
	
	//オーバーライド
	//--------
	private void SpriteAnimation()
	{
		// The modulo loops the animation; with 3 sprites the frames show 0, 1, 2, 0, and so on.
		SRer.sprite = ShotGraphic.MainSprite [animeFrame % ShotGraphic.MainSprite.Length];
		animeFrame++;
	}
	private float GetDirection (float AngleVal, SDType sdt)
	{
		switch (sdt) 
		{
		case SDType.PLAYER:
			// PLAYER adds the angle from the shot to the player, in degrees. With the player
			// straight above, 90 is added, so setAngle 0 aims directly at the player.
			AngleVal += Mathf.Atan2 (STGManager.PlayerPosition.y - myTransform.position.y,
			                STGManager.PlayerPosition.x - myTransform.position.x) * Mathf.Rad2Deg;
			break;
		case SDType.ABSOLUTE:
			break;
		case SDType.SEQUENCE:
			// SEQUENCE adds the given value to the shot's current angle.
			AngleVal += Angle;
			break;
		}
		
		return AngleVal;
	}
	
	private void killCheck()
	{
		if(KillTime != null)
		{
			if(LivingTime >= KillTime)
			{
				Delete(KillWithEffect);
			}
		}
	}
	
	protected override void Move ()
	{
		// Acceleration is applied first and then clamped. Example: Speed 2, Aceleration -4 and dt
		// 1 give -2, which stands because MinSpeed is -1000 unless a minimum was given.
		Speed += Aceleration * GameMaster.dt;
		Angle += AngularVelocity * GameMaster.dt;
		
		if(Speed > MaxSpeed)
		{
			Speed = MaxSpeed;
		}
		else if(Speed < MinSpeed)
		{
			Speed = MinSpeed;
		}
		
		base.Move ();
	}
	
	//局所メソッド
	//--------
	private void ExecTasks()
	{
		// i only advances when nothing is removed, because RemoveAt shifts the next task into slot
		// i. All tasks due this call run in insertion order.
		for (int i=0; i<TaskList.Count;) 
		{
			if(TaskList[i].DoTime <= LivingTime)
			{
				TaskList[i].Do();
				TaskList.RemoveAt(i);
			}
			else
			{
				i++;
			}
		}
	}
	
	public void SetKillTime(float time, bool withEffect = true)
	{
		KillTime = time;
		KillWithEffect = withEffect;
	}
	
	//準備(FireShot以前にする処理)
	//-------------------
	public void SetFirstShotData(float? setSpeed, float? setAngle, float? setAceleration, float? setAngularVelocity = null, float? MaxOrMixSpeed = null, SDType ShotDirectionType = SDType.ABSOLUTE, bool bCreateEffectEnabled = false, bool bMoveCreateEffecting = false, float? DelayTime = null)
	{
		// The init task keeps DoTime 0 and is not added to TaskList.
		CSetShotDataTask task = new CSetShotDataTask(this);
		task.setSpeed = setSpeed;
		task.setAngle = setAngle;
		task.setAceleration = setAceleration;
		task.setAngularVelocity = setAngularVelocity;
		task.SDT = ShotDirectionType;
		task.MaxOrMixSpeed = MaxOrMixSpeed;
		CreateEffectEnabled = bCreateEffectEnabled;
		MoveCreateEffecting = bMoveCreateEffecting;
		waitDelaytime = DelayTime;
		
		InitTask = task;
	}
	
	public void SetShotData(float DoTime, float? setSpeed, float? setAngle, float? setAceleration, float? setAngularVelocity = null, float? MaxOrMixSpeed = null, SDType ShotDirectionType = SDType.ABSOLUTE)
	{
		CSetShotDataTask task = new CSetShotDataTask(this);
		// DoTime is measured in the shot's LivingTime seconds.
		task.DoTime = DoTime;
		task.setSpeed = setSpeed;
		task.setAngle = setAngle;
		task.setAceleration = setAceleration;
		task.setAngularVelocity = setAngularVelocity;
		task.MaxOrMixSpeed = MaxOrMixSpeed;
		task.SDT = ShotDirectionType;
		
		TaskList.Add(task);
	}
	
	public void AddShot(float releaseTime, ShotA Child, bool NoDelayInit = false)
	{
		// When released, the child's own position is treated as an offset from this shot; see
		// CAddShotTask.
		CAddShotTask task = new CAddShotTask(this);
		task.DoTime = releaseTime;
		task.AddShot = Child;
		task.NoDelayInit = NoDelayInit;
		
		TaskList.Add(task);
	}
	
	//生成(この後に弾の物理移動・ヒットチェック開始)
	//------------------
	
	private bool NoDelayInit = false;
	
	public void FireShot(bool NoDelayInitTask = false)
	{
		// With a delay and NoDelayInitTask, the init task runs at once so speed and angle are set
		// now, and FireShotExec then skips it. Without a delay the flag is forced false, so
		// FireShotExec runs the init task.
		NoDelayInit = NoDelayInitTask;
		
		if (waitDelaytime != null) 
		{
			Invoke ("FireShotExec", (float)waitDelaytime);
			if (NoDelayInit)
			{
				InitTask.Do();
			}
		}
		else 
		{
			NoDelayInit = false;
			FireShotExec ();
		}
	}

	private void FireShotExec()
	{
		gameObject.SetActive (true);
		
		if (CreateEffectEnabled) 
		{
			
			csBulletCreateEffect.StartAnimation ();
			
			
			
			if (MoveCreateEffecting) 
			{
				MoveEnable ();
			} 
			else 
			{
				// Unless MoveCreateEffecting is set, movement and collision both wait for the
				// create animation's AnimeLength.
				Invoke ("MoveEnable", csBulletCreateEffect.AnimeLength);
			}
			
			Invoke ("BulletEnable", csBulletCreateEffect.AnimeLength);
		} 
		else 
		{
			MoveEnable ();
			BulletEnable ();
		}
		
		InvokeRepeating ("SpriteAnimation", ShotGraphic.AnimeTimeSpan, ShotGraphic.AnimeTimeSpan);
		
		// The init task runs before the rotation is set, so the sprite faces the angle it has just
		// been given.
		if (!NoDelayInit)
		{
			InitTask.Do();
		}
		
		myTransform.rotation = Quaternion.Euler (0f, 0f, Angle + 90f);
		
		SSV.init ();
		
		SetStartTime ();
		
		if(m_CUniqueAction != null)
		{
			m_CUniqueAction.Initialize();
		}
	}
	
	private void BulletEnable()
	{
		IsLivingAsBullet = true;
		SRer.enabled = true;
		SSV.CollideEnabled = true;
		
		// A deletion requested before the shot became live is carried out now, with the dead
		// effect.
		if (DeleteBook)
		{
			DeleteBullet(true);
		}
	}
	
	private void MoveEnable()
	{
		IsMoveEnabled = true;
	}
	
	public void AddTrail(Color c)
	{
		BulletTrailRenderer = (Instantiate (BulletTrailPrefab, myTransform.position, Quaternion.identity) as GameObject).GetComponent<TrailRenderer>();
		
		BulletTrailRenderer.gameObject.transform.parent  = myTransform;
		BulletTrailRenderer.time = ShotInformationPrefab.TrailInfo.time;
		
		BulletTrailRenderer.startWidth = ShotInformationPrefab.TrailInfo.StartWidth;
		BulletTrailRenderer.endWidth = ShotInformationPrefab.TrailInfo.EndWidth;
		
		BulletTrailRenderer.renderer.material.SetColor ("_TintColor", c);
	}
	
	//削除
	//-------------------
	private bool DeleteBook = false;
	
	public void DeleteBullet(bool UseEffect)
	{
		if (IsLivingAsBullet) 
		{
			Delete (UseEffect);
		} 
		else 
		{
			// While the shot is not yet live, the deletion is only booked; BulletEnable performs
			// it.
			DeleteBook = true;
		}
	}
	
	public override void Delete (bool UseDeadEffect)
	{
		
		if (!IsDeleteCalled) 
		{
			// The guard makes later calls no-ops, for example a kill check and a player hit in the
			// same frame. ResetShotAProperty clears it.
			IsDeleteCalled = true;
			
			//タスクのクリア
			for (int i=0; i<TaskList.Count;) 
			{
				if(TaskList[i].IsCSetShotDataTask)
				{
					// Only CAddShotTask sets this flag, so the cast finds an unreleased child,
					// which is deleted without effect and returns to sleep.
					CAddShotTask task = TaskList[i] as CAddShotTask;
					task.AddShot.Delete(false);
				}
				TaskList.RemoveAt(i);
			}
			TaskList.Clear();
			
			CancelInvoke ("SpriteAnimation");
			
			if(m_CUniqueAction != null)
			{
				m_CUniqueAction.FinalDisposal();
				m_CUniqueAction.Shot = null;
				m_CUniqueAction = null;
			}
			
			if (BulletTrailRenderer != null) 
			{
				BulletTrailRenderer.gameObject.transform.parent = null;
				// The trail is detached and destroyed after its own time, so it can fade out after
				// the bullet is gone.
				Destroy (BulletTrailRenderer.gameObject, BulletTrailRenderer.time);
			}
			
			if (UseDeadEffect) 
			{
				csBulletDeadEffect.StartAnimation ();
				SSV.CollideEnabled = false;
				SRer.enabled = false;
				
				//寿命設定
				//-----------------------
				Invoke ("Sleep", csBulletDeadEffect.AnimeSpan * csBulletDeadEffect.Sprites.Length);
			} 
			else
			{
				Sleep();
			}
		}
	}
	
	private void Sleep()
	{
		SleepingInPool = true;
		gameObject.SetActive (false);
	}
	
	protected override void ForcedSleep()
	{
		// If a Delete with effect has already run, this call does nothing. The pending Sleep is
		// therefore cancelled and Sleep is called directly.
		Delete (false);
		
		CancelInvoke ("Sleep");
		Sleep ();
	}
	
	//衝突
	//--------------
	protected virtual void On_My_SSV_Collision_Enter(SSV_Collide_Information ColInfo)
	{
		if (ColInfo.SSV_Collider.gameObject.CompareTag ("Player")) 
		{
			Delete (true);
		}
	}
	
	public Vector2 getPosition()
	{
		return myTransform.position;
	}
	
	public float getLivingTime()
	{
		return LivingTime;
	}
	
	public float getAngleToPlayer()
	{
		return Mathf.Atan2(STGManager.PlayerPosition.y - myTransform.position.y,
		                STGManager.PlayerPosition.x - myTransform.position.x) * Mathf.Rad2Deg;
	}
	
	public class CSetShotDataTask : UTask
	{
		public float? setSpeed;
		public float? setAngle;
		public float? setAceleration;
		public float? setAngularVelocity;
		public float? MaxOrMixSpeed;
		public SDType SDT;
		
		public CSetShotDataTask(ShotA parent) : base(parent)
		{
			
		}
		
		public override void Do()
		{
			if (setSpeed != null)
			{
				Shot.Speed = (float)setSpeed;
			}
			if (setAngle != null) 
			{
				// The angle passes through GetDirection, so SDT decides whether it is absolute,
				// aimed at the player or added to the current angle.
				Shot.Angle = Shot.GetDirection ((float)setAngle, SDT);
			}
			if (setAceleration != null)
			{
				Shot.Aceleration = (float)setAceleration;
			}
			if (setAngularVelocity != null) 
			{
				Shot.AngularVelocity = (float)setAngularVelocity;
			}
			
			// The limits are reset on every run. The given value becomes the maximum when
			// acceleration is positive and the minimum when it is negative, and it is ignored at
			// zero. Example: acceleration 3 with value 8 gives a range of -1000 to 8.
			Shot.MaxSpeed = 1000;
			Shot.MinSpeed = -1000;
			if (MaxOrMixSpeed != null) 
			{
				if (Shot.Aceleration > 0)
				{
					Shot.MaxSpeed = (float)MaxOrMixSpeed;
				}
				else if (Shot.Aceleration < 0)
				{
					Shot.MinSpeed = (float)MaxOrMixSpeed;
				}
			}
		}
	}
	
	public class CAddShotTask : UTask
	{
		public ShotA AddShot;
		public bool NoDelayInit = false;
		
		public CAddShotTask(ShotA parent) : base(parent)
		{
			IsCSetShotDataTask = true;
		}
		
		public override void Do()
		{
			// The child's own position is added to the parent's position at release time.
			Vector3 pos = AddShot.transform.position;
			pos += Shot.transform.position;
			AddShot.transform.position = pos;
			
			// The child inherits the parent's motion. Its own init task then overrides whichever
			// fields it sets when it runs.
			AddShot.Speed = Shot.Speed;
			AddShot.Angle = Shot.Angle;
			AddShot.Aceleration = Shot.Aceleration;
			AddShot.AngularVelocity = Shot.AngularVelocity;
			AddShot.MaxSpeed = Shot.MaxSpeed;
			AddShot.MinSpeed = Shot.MinSpeed;
			
			AddShot.FireShot (NoDelayInit);
		}
	}
	
	//ユニークアクション
	//------------------
	public class CUniqueAction
	{
		/// <summary>
		/// SetUniqueAction sets this and Delete clears it. Subclasses override the three hooks and
		/// may start coroutine-style threads with StartMicroThread.
		/// </summary>
		public ShotA Shot;

		private class CMicrotheadState
		{
			public IEnumerator microthread;
			public float? DelayTime;
		}

		public virtual void Initialize()
		{

		}

		public virtual void MainLoop()
		{
			
		}

		public virtual void FinalDisposal()
		{

		}
		List<CMicrotheadState> microthreadList = new List<CMicrotheadState>();
		public void MicroThreadUpdate()
		{
			MainLoop ();
			
			// The loop runs backwards so that removing a finished thread does not skip the next
			// one. Threads added while a thread is stepping are first stepped next call.
			for (int i=microthreadList.Count-1; i>=0; i-- )
			{
				if(microthreadList[i].DelayTime == null || microthreadList[i].DelayTime <= GameMaster.NowFrameTime)
				{
					if(!microthreadList[i].microthread.MoveNext())
					{
						microthreadList.Remove( microthreadList[i] );
					}
					else
					{
						microthreadList[i].DelayTime = microthreadList[i].microthread.Current as float?;
						if (microthreadList[i].DelayTime != null)
						{
							// Unlike BaseStageManager, a yielded float here is a relative wait:
							// yielding 0.5f resumes once NowFrameTime has advanced by 0.5.
							microthreadList[i].DelayTime = GameMaster.NowFrameTime + (float)microthreadList[i].DelayTime;
						}
					}
				}
			}
		}

		protected void StartMicroThread(IEnumerator IE)
		{
			CMicrotheadState mt = new CMicrotheadState();
			mt.microthread = IE;
			microthreadList.Add(mt);
		}
	}
}
