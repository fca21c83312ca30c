/*
 * A pooled enemy that does nothing until startEnemy is called, since its Start is empty.
 * startEnemy runs Begin, then moves the object from the pool parent to the enemy parent. On death
 * or on leaving the field it goes back through PoolEnemyFactory instead of being destroyed, and
 * OnDisable clears the state kept per use. CLikeShotUniqueAct lets a familiar fly like a bullet.
 */
using UnityEngine;
using System.Collections;

public class FamiliarEnemy : LesserEnemy {
	
	/// <summary>
	/// Moves the enemy by speed and angle, changed each frame by acceleration and angular velocity,
	/// with speed clamped to MinSpeed–MaxSpeed.
	/// </summary>
	public class CLikeShotUniqueAct : CUniqueAction {
		public float Speed;
		public float Angle;
		public float Aceleration;
		public float AngularVelocity;
		public float MinSpeed;
		public float MaxSpeed = 1000;

		public override void Start(){
			StartMicroThread( Move() );
		}

		IEnumerator Move(){
			while( true ){
				Speed += Aceleration * GameMaster.dt;
				Angle += AngularVelocity * GameMaster.dt;
				if( Speed > MaxSpeed ){
					Speed = MaxSpeed;
				}
				else if( Speed < MinSpeed ){
					Speed = MinSpeed;
				}
				Vector3 pos = Enemy.transform.position;
				// Angle is in degrees with 0 pointing along +x. For example, speed 2 at 90° moves
				// 2 units per second up.
				pos.x += Speed * Mathf.Cos(Angle*Mathf.Deg2Rad) * GameMaster.dt;
				pos.y += Speed * Mathf.Sin(Angle*Mathf.Deg2Rad) * GameMaster.dt;
				Enemy.transform.position = pos;
				yield return null;
			}
		}
	}

	protected override void Awake(){
		base.Awake ();
		// Held under the pool parent until startEnemy takes it out.
		gameObject.transform.parent = PoolEnemyFactory.PoolEnemyParent.transform;
		SRer = GetComponent<SpriteRenderer>();
	}
	
	protected override void Start(){
	}
	
	public virtual void startEnemy(){
		Begin ();

		StartTime = GameMaster.NowFrameTime;
		SSV.CollideEnabled = true;
		// Also stops any coroutine begun during Begin above. Subclasses start their appearing
		// effect after base.startEnemy returns, so that effect keeps running.
		StopAllCoroutines();
		gameObject.transform.parent = STGManager.EnemyParent.transform;
	}
	
	protected override void MainLoop(){
	}
	
	protected override void KilledByPlayer(){
	}
	
	protected override void DeadDisposal(){
		SSV.CollideEnabled = false;
		PoolEnemyFactory.Destroy( gameObject );
	}

	void OnDisable(){
		// Clears the script and unfinished moves so a reused instance does not carry over old behaviour.
		m_CUniqueAction = null;
		// Also resets the tint in case a damage flash was cut short.
		StopAllMove();
		SRer.color = Color.white;
	}

	/// <summary>
	/// Same rule as LesserEnemy, except the object returns to the pool.
	/// </summary>
	protected override void DeleteByOverField(){
		if( IsOutOfField && LivingTime > EnableOverFieldStartTime ){
			PoolEnemyFactory.Destroy( gameObject );
		}
	}
}
