/*
 * Base for ordinary enemies, with a fixed HP, score and optional character sprite. Begin runs the
 * Initialize hooks and the unique action's Initialize, then resets HP to MaxHP. Each frame, Update
 * runs the base checks and fires the kill path once when HP reaches zero. While the enemy is alive
 * it runs MainLoop and the unique action's microthreads, then deletes it if it has been out of
 * field long enough. CUniqueAction is a pluggable behaviour with its own microthreads, where
 * yielding a float waits that many seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class LesserEnemy : BaseEnemy {

	protected CUniqueAction m_CUniqueAction;
	/// <summary>
	/// Sets the action's back-reference to this enemy; passing null throws.
	/// </summary>
	public void SetUniqueAction( CUniqueAction c ){
		m_CUniqueAction = c;
		m_CUniqueAction.Enemy = this;
	}

	/// <summary>
	/// Score handed to STGManager.EnemyDestroy when the enemy is killed.
	/// </summary>
	[SerializeField]
	protected int BaseScore;

	[SerializeField]
	protected int MaxHP = 3000;

	protected bool IsLive = true;
	/// <summary>
	/// Grace time in seconds before off-field deletion may happen, so enemies spawned outside the
	/// field are not removed at once.
	/// </summary>
	[SerializeField]
	public float EnableOverFieldStartTime = 3.0f;

	[SerializeField]
	protected EnemyManager.e_Character CharacterSprite = EnemyManager.e_Character.NO_CHARACTER;
	protected override void Awake(){
		base.Awake();
		// No sprite is created when GetCharacterPrefab returns null.
		GameObject CharacterPrefab = EnemyManager.GetCharacterPrefab( CharacterSprite );
		if( CharacterPrefab != null ){
			GameObject ch = Instantiate( CharacterPrefab, transform.position, Quaternion.identity ) as GameObject;
			ch.transform.parent = this.transform;
			SetEnemySpriteController( ch.GetComponent<EnemySpriteController>() );
		}
	}

	protected override void Start(){
		base.Start();
	}

	/// <summary>
	/// Begin this instance.
	/// </summary>
	protected override void Begin(){
		base.Begin();
		Initialize();
		Initialize2();
		if( m_CUniqueAction != null ){
			m_CUniqueAction.Initialize();
		}
		// HP is reset after the Initialize hooks, so a value written to HP there is replaced;
		// setMaxHP must be called before Begin.
		HP = MaxHP;
		IsLive = true;
	}
	protected override void Update(){
		base.Update ();
		// IsLive goes false here, so KillCall runs only once.
		if( IsLive && HP <= 0 ){
			IsLive = false;
			KillCall();
		}
		if( IsLive ){
			MainLoop();
			if( m_CUniqueAction != null )
				m_CUniqueAction.MicroThreadUpdate();
		}

		// Runs even after death, so a dead enemy that is out of field is still removed.
		DeleteByOverField();
	}

	/// <summary>
	/// A single yield: the first NextStatus, from Begin, reaches it, and the next one ends the
	/// script.
	/// </summary>
	protected override IEnumerator MainThread(){
		yield return null;
	}
	
	protected virtual void Initialize(){
	}
	protected virtual void Initialize2(){
	}
	protected virtual void MainLoop(){
	}
	
	protected virtual void KillCall(){
		Kill();
	}
	
	private void Kill(){
		// Score is handed over first, then the kill hooks run, and each disposal step follows,
		// with the unique action's version before the enemy's.
		STGManager.EnemyDestroy( gameObject, BaseScore );
		if( m_CUniqueAction != null )
			m_CUniqueAction.KilledByPlayer();
		KilledByPlayer();
		if( m_CUniqueAction != null )
			m_CUniqueAction.DeadDisposal();
		DeadDisposal();
	}
	
	protected virtual void KilledByPlayer(){
	}
	
	protected virtual void DeadDisposal(){
	}
	
	/// <summary>
	/// Removes the enemy without scoring or kill hooks. Here the enemy's DeadDisposal runs before
	/// the unique action's.
	/// </summary>
	public override void Delete (){
		HP = 0;
		IsLive = false;
		DeadDisposal();
		if( m_CUniqueAction != null )
			m_CUniqueAction.DeadDisposal();
	}
	
	protected virtual void DeleteByOverField(){
		if( IsOutOfField && LivingTime > EnableOverFieldStartTime ){
			SmartDestroy( gameObject );
		}
	}
	
	public Vector2 getPosition(){
		return transform.position;
	}
	
	public float getLivingTime(){
		return LivingTime;
	}
	
	/// <summary>
	/// Degrees from −180 to 180, with 0 pointing along +x and 90 straight up.
	/// </summary>
	public float getAngleToPlayer(){
		return Mathf.Atan2( STGManager.PlayerPosition.y - transform.position.y, STGManager.PlayerPosition.x - transform.position.x ) * Mathf.Rad2Deg;
	}
	
	public void setMaxHP( int val ){
		MaxHP = val;
	}

	public class CUniqueAction {
		public LesserEnemy Enemy;

		class CMicrotheadState {
			public IEnumerator microthread;
			/// <summary>
			/// Absolute time at which the thread may resume; null means every frame.
			/// </summary>
			public float? DelayTime;
		}
		List<CMicrotheadState> microthreadList = new List<CMicrotheadState>();

		public virtual void Initialize(){
		}
		public virtual void Start(){
		}
		public virtual void MainLoop(){
		}
		public virtual void DeadDisposal(){
		}
		public virtual void KilledByPlayer(){
		}

		public void MicroThreadUpdate(){
			MainLoop();
			// Update
			for( int i = microthreadList.Count - 1; i >= 0; i-- ){
				// Yielding a float, such as 0.5f at time 10, sets the resume time to 10.5. Any
				// other yield value, including an int 0, becomes null and resumes the next frame.
				// The loop walks backwards so that removals do not skip a thread.
				if( microthreadList[i].DelayTime == null ||
				    microthreadList[i].DelayTime <= GameMaster.NowFrameTime ){
					if( !microthreadList[i].microthread.MoveNext() ){
						microthreadList.Remove( microthreadList[i] );
					}
					else {
						microthreadList[i].DelayTime = microthreadList[i].microthread.Current as float?;
						if( microthreadList[i].DelayTime != null ){
							microthreadList[i].DelayTime += GameMaster.NowFrameTime;
						}
					}
				}
			}
		}
		/// <summary>
		/// A thread started here first steps on the next MicroThreadUpdate call.
		/// </summary>
		protected void StartMicroThread( IEnumerator IE ){
			CMicrotheadState CMS = new CMicrotheadState();
			CMS.microthread = IE;
			microthreadList.Add( CMS );
		}

	}

}
