/*
 * Death handling shared by the small enemies. On death it plays the smaller explosion and sound,
 * and on a player kill it creates a counter generator whose last flag is true on any difficulty
 * other than Easy and Normal.
 */
using UnityEngine;

/// <summary>
/// base for NormalFaily
/// <para> inherited from LesserEnemy </para>
/// </summary>
public class NormalFaliy_Base : LesserEnemy {
	
	protected override void DeadDisposal()
	{
		ParticleFactory.CreateParticle(ParticleFactory.e_Particle.FAILY_EXPLOSION,transform.position);
		AudioManager.PlaySound("FailyExplosion");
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
		
		CounterFactory.CreateCounterGenerator(transform.position,1.5f,1.5f,6,0.1f,true,IsInverted);
	}
	
}
