/*
 * Drives an enemy through a scripted sequence of phases while moving it along eased paths and
 * tracking its HP. Awake builds the MainThread iterator without running any of it. Begin, called
 * from Start, records the start time and runs the script up to its first yield. Each later
 * NextStatus call, whether from HP reaching zero after SetHP, from EndTalk or from a delayed
 * Invoke, advances it by one yield. Every frame, Update refreshes the living time, the
 * out-of-field flag and the HP check, then steps the queued MovingOrders. Moves are applied as
 * per-frame offsets, so orders running at the same time add together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Mad;


public abstract class BaseEnemy : BaseObject {

	protected EnemySpriteController SpriteController;

	/// <summary>
	/// Moves a GameObject a fixed length along a fixed direction over a fixed time, shaped by an
	/// easing curve. Each frame it applies only the change in eased progress, so it adds to other
	/// movement instead of overwriting the position.
	/// </summary>
	public class MovingOrder {

		public enum moveType {
			Linear = 0,
			InSine = 1,
			OutSine = 2,
			InOutSine = 3,
			InCubic = 4,
			OutCubic = 5,
			InOutCubic = 6,
		}

		private GameObject TargetObject;
		private Vector2 MoveDirection;
		private float MoveLength;
		private float MoveTime;
		private moveType easeType;
		private float CurrentProportion;
		private float CurrentTime;
		public bool IsFinish;

		public MovingOrder( GameObject Obj, Vector2 Direction, float length, float time, moveType MT ){
			TargetObject = Obj;
			MoveDirection = Direction;
			MoveLength = length;
			MoveTime = time;
			easeType = MT;
		}

		/// <summary>
		/// Example, Linear with length 4, time 2 and dt 0.5: the first call gives p = 0.25 and
		/// delta 0.25, so the object moves 1 unit. After four calls it has moved the full 4.
		/// </summary>
		public void Move(){
			CurrentTime += GameMaster.dt;
			if( CurrentTime <= MoveTime ){
			}
			else {
				// Clamping the time makes the last step land on progress exactly 1, so the total
				// displacement equals MoveLength even when dt overshoots.
				CurrentTime = MoveTime;
				IsFinish = true;
			}
			float p = getEaseValue( CurrentTime / MoveTime );
			float delta = p - CurrentProportion;
			CurrentProportion = p;
			// Passing through Vector2 drops z, so the position is written back with z = 0.
			Vector2 v = TargetObject.transform.position;
			v += MoveDirection * MoveLength * delta;
			TargetObject.transform.position = v;
		}


		/// <summary>
		/// Maps the elapsed-time fraction (0..1) to a travel fraction. Every curve here returns 0
		/// at 0 and 1 at 1, and any other type falls back to linear.
		/// </summary>
		private float getEaseValue( float Proportion ){
			float delta = Proportion;
			switch( easeType ){
				case moveType.Linear:
					// 等速度（毎秒等量変化）
					break;
				case moveType.InSine:
					// 徐々に加速
					delta = 1 - Mathf.Sin( Mathf.PI / 2 * ( 1 - Proportion ) );
					break;
				case moveType.OutSine:
					// 徐々に減速
					delta = Mathf.Sin( Mathf.PI / 2 * Proportion );
					break;
				case moveType.InOutSine:
					// 徐々に加速→徐々に減速
					if( Proportion < 0.5f ){
						// First half is a sine ease-in squeezed into 0..0.5. For example,
						// Proportion 0.25 gives 0.5 * (1 - sin(π/4)) ≈ 0.146.
						delta = 0.5f * ( 1f - Mathf.Sin( (Mathf.PI / 2) * ( 1f - 2f * Proportion ) ) );
					}
					else if( Proportion > 0.5f ){
						delta = 0.5f + 0.5f * Mathf.Sin( (Mathf.PI / 2) * ( 2f * ( Proportion - 0.5f ) ) );
					}
					else {
						delta = 0.5f;
					}
					break;
				case moveType.InCubic:
					// 徐々に加速（加速度[3次係数]大まとめた動き）
					delta = Proportion * Proportion * Proportion;
					break;
				case moveType.OutCubic:
					// 徐々に減速（加速度[3次係数]大まとめた動き）
					delta = 1 - Mathf.Pow( 1 - Proportion, 3f );
					break;
				case moveType.InOutCubic:
					// 徐々に加速→徐々に減速（加速度[3次係数]大まとめた動き）
					if( Proportion < 0.5f ){
						// First half is a cubic ease-in scaled into 0..0.5. For example,
						// Proportion 0.25 gives 0.5 * 0.5³ = 0.0625.
						delta = 0.5f * Mathf.Pow( 2 * Proportion, 3f );
					}
					else if( Proportion > 0.5f ){
						delta = 0.5f + 0.5f * ( 1 - Mathf.Pow( 1 - ( 2 * ( Proportion - 0.5f ) ), 3f ) );
					}
					else {
						delta = 0.5f;
					}
					break;
			}
			return delta;
		}
	}

	/// <summary>
	/// The enemy's phase script. It advances one yield per NextStatus call and is set to null once
	/// it has finished.
	/// </summary>
	private IEnumerator mainThread;
	protected SpriteRenderer SRer;
	/// <summary>
	/// All orders in the list run each frame, so their offsets combine.
	/// </summary>
	private List<MovingOrder> MovingOrderList = new List<MovingOrder>();
	protected float StartTime;
	protected float LivingTime;
	protected bool IsOutOfField;

	/// <summary>
	/// Each yield in the subclass script waits until the next NextStatus call rather than until the
	/// next frame.
	/// </summary>
	protected abstract IEnumerator MainThread();

	protected void SetEnemySpriteController( EnemySpriteController ESC ){
		this.SpriteController = ESC;
		this.SRer = ESC.SpriteRer;
	}

	// HPを強制的に０にする
	public void ForceHPChange(){
		HP = 0;
	}
	public virtual float GetRate_MPGet(){
		return GetMPRate;
	}

	protected int HP = 3000;
	/// <summary>
	/// Margin beyond the field edges before the enemy counts as out of field.
	/// </summary>
	[SerializeField]
	protected float DeleteOverField = 1.2f;
	/// <summary>
	/// Returned by GetRate_MPGet; subclasses may override that method.
	/// </summary>
	[SerializeField]
	protected float GetMPRate = 1f;

	protected override void Awake(){
		base.Awake ();
		// STGManager.EnemyParent must already exist when the enemy wakes.
		transform.parent = STGManager.EnemyParent.transform;
		// Creating the iterator runs none of its body; the first step happens in Begin.
		mainThread = MainThread();
	}

	protected virtual void Start(){
		Begin();
	}

	/// <summary>
	/// Begin this instance.
	/// </summary>
	protected virtual void Begin(){
		// Reference point that Update uses to compute LivingTime.
		StartTime = GameMaster.NowFrameTime;
		NextStatus();
	}

	protected virtual void Update(){
		LivingTime = GameMaster.NowFrameTime - StartTime;
		// The bounds and HP checks run before the moves, so they see the position from the end of
		// the previous frame.
		CheckOutOfField();
		CheckHPStillLeftOver();
		ExecMovingOrder();
	}

	// MovingOrderの実行
	private void ExecMovingOrder(){
		// Walks backwards so that RemoveAt on a finished order does not skip the next one.
		for( int i = MovingOrderList.Count - 1; i >= 0; i-- ){
			MovingOrderList[i].Move();
			if( MovingOrderList[i].IsFinish ){
				MovingOrderList.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// StartPosition only sets the direction and distance; the move is applied from wherever the
	/// object is now. For example, start (0,0) and end (3,4) give direction (0.6,0.8) and length 5.
	/// </summary>
	public virtual void Move( Vector2 StartPosition, Vector2 EndPosition, float time, MovingOrder.moveType eType ){
		MovingOrder mOrder = new MovingOrder( gameObject, (EndPosition - StartPosition).normalized, (EndPosition - StartPosition).magnitude, time, eType );
		MovingOrderList.Add( mOrder );
	}

	/// <summary>
	/// Drops all pending orders; the object stays where it stopped.
	/// </summary>
	public void StopAllMove(){
		for( int i = MovingOrderList.Count - 1; i >= 0; i-- ){
			MovingOrderList.RemoveAt(i);
		}
	}

	protected void NextStatus(){
		// When the script has no more yields, the iterator is dropped so that later calls do
		// nothing.
		if( mainThread != null && !mainThread.MoveNext() ){
			mainThread = null;
		}
	}

	public virtual void EndTalk(){
		NextStatus();
	}


	/// <summary>
	/// Armed by SetHP and cleared on reaching zero HP, so each phase's HP running out advances the
	/// script only once.
	/// </summary>
	bool CheckHPFlag = false;
	private void CheckHPStillLeftOver(){
		if( CheckHPFlag ){
			if( HP <= 0 ){
				CheckHPFlag = false;
				if( CurrentBGC != null ){
					// If removeCurrentCellHP returns false, the gauge reference is dropped and
					// later phases update no gauge.
					if( !CurrentBGC.removeCurrentCellHP() ){
						CurrentBGC = null;
					}
				}
				NextStatus();
			}
		}
		
	}
	/// <summary>
	/// Starts an HP phase: the script advances once this HP reaches zero. The value is also passed
	/// to the current gauge cell.
	/// </summary>
	protected void SetHP( int val ){
		this.HP = val;
		CheckHPFlag = true;
		if( CurrentBGC != null ){
			CurrentBGC.setCurrentCellHP( val );
		}
	}

	/// <summary>
	/// Checks at once instead of waiting for Update. It advances the script only if a SetHP phase
	/// is armed.
	/// </summary>
	public void RemoveHP(){
		this.HP = 0;
		CheckHPStillLeftOver();
	}

	/// <summary>
	/// Calls NextStatus by name after the given number of seconds.
	/// </summary>
	protected void NextStatusInvoke( float time ){
		Invoke( "NextStatus", time );
	}

	/// <summary>
	/// Example: with rightField 4 and a margin of 1.2, the enemy is out of field once x passes 5.2.
	/// </summary>
	private void CheckOutOfField(){
		IsOutOfField = false;
		if( transform.position.x > STGManager.rightField + DeleteOverField ){
			IsOutOfField = true;
			return;
		}
		if( transform.position.x < STGManager.leftField - DeleteOverField ){
			IsOutOfField = true;
			return;
		}
		if( transform.position.y > STGManager.topField + DeleteOverField ){
			IsOutOfField = true;
			return;
		}
		if( transform.position.y < STGManager.bottomField - DeleteOverField ){
			IsOutOfField = true;
			return;
		}
	}

	protected bool IsInvincible = false;
	public override void ApplyDamage(int Damage, STGManager.eEDamageType DamageType){
		// Damage is ignored while invincible or inactive. The flash is stopped and restarted by
		// name, so repeated hits start it over.
		if( !IsInvincible && gameObject.activeInHierarchy ){
			GetDamage( Damage, DamageType );
			StopCoroutine( "StartDamageColor" );
			StartCoroutine( "StartDamageColor" );
		}
	}

	protected IEnumerator StartDamageColor(){
		// Three blue-white flashes, each 1/60 s tinted and 1/60 s white, for about 0.1 s in total.
		for( int i = 0; i < 3; i++ ){
			SRer.color = new Color( 0.5f, 0.5f, 1f );
			yield return new WaitForSeconds( ((1f/60f)*1) );
			SRer.color = Color.white;
			yield return new WaitForSeconds( ((1f/60f)*1) );
			
		}
	}

	protected virtual void GetDamage( int Damage, STGManager.eEDamageType DamageType ){
		HP -= Damage;
	}


	public int GetHP(){
		return HP;
	}

	protected BossGaugeController CurrentBGC;
	protected BossGaugeController createHPGauge(params float[] SeparateAry){
		// Only one gauge is kept: any existing one is deleted before the new one is made.
		if( CurrentBGC != null ){
			CurrentBGC.Delete();
			CurrentBGC = null;
		}
		GameObject BG = Instantiate( PrefabCarrier.GetInstance().BossGauge, transform.position, Quaternion.identity ) as GameObject;
		// Parented to the enemy so that it follows it.
		BG.transform.parent = transform;

		BossGaugeController BGC = BG.GetComponent<BossGaugeController>();
		BGC.setParent( this );
		BGC.SetBossGaugeSell( SeparateAry );
		CurrentBGC = BGC;
		return BGC;
	}
	/// <summary>
	/// ランダムな場所に移動
	/// </summary>
	protected void RandomMoveTo( Vector2 Center, Vector2 Size, float time, MovingOrder.moveType MT ){
		// Size is a half-extent: the target is picked within Center ± Size on each axis.
		Move( transform.position, new Vector2(
			GameMaster.RandomRangef( Center.x - Size.x, Center.x + Size.x ),
			GameMaster.RandomRangef( Center.y - Size.y, Center.y + Size.y ) ),
		     time, MT
		);
	}
}
