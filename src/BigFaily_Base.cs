/*
 * Shared base for the larger enemies. After setup it attaches a round shadow that moves with the
 * enemy, and on death it plays the bigger explosion and sound before removing the object.
 */
using System;
using UnityEngine;

/// <summary>
/// base for BigFaily
/// <para> inherited from LesserEnemy </para>
/// </summary>
public class BigFaily_Base : LesserEnemy {
	
	/// <summary>
	/// Initialize2がした瞬間に実行される
	/// 丸影を作る
	/// </summary>
	protected override void Initialize2()
	{
		GameObject circle = (GameObject)UnityEngine.Object.Instantiate(PrefabCarrier.GetInstance().BigFailyCircle,transform.position,Quaternion.identity);
		// Parenting makes the circle follow the enemy. The local offset is set after parenting, so
		// it is measured from the enemy at 0.1 above it.
		circle.transform.parent = this.transform;
		circle.transform.localPosition = new Vector3(0.0f,0.1f,0.0f);
	}
	
	protected override void DeadDisposal()
	{
		ParticleFactory.CreateParticle(ParticleFactory.e_Particle.BIG_FAILY_EXPLOSION,transform.position);
		AudioManager.PlaySound("FailyExplosion2");
		SmartDestroy(gameObject);
	}
	
	protected override void KilledByPlayer()
	{
		bool IsInverted = false;
		switch(GameMaster.GameDifficulty){
		case GameMaster.eDifficulty.Easy:
		case GameMaster.eDifficulty.Normal:
			IsInverted = false;
			break;
		default:
			IsInverted = true;
			break;
		}
		
		// The last flag is true on any difficulty other than Easy and Normal.
		CounterFactory.CreateCounterGenerator(transform.position,1.5f,1.5f,6,0.1f,true,IsInverted);
	}
	
}
