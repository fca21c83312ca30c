/*
 * On death it spawns an explosion particle, plays its sound and removes the object. A kill by the
 * player also creates a counter generator at its position.
 */
using UnityEngine;

public class Enemy_1A_Base : LesserEnemy {

	[SerializeField]
	protected GameObject DeadExplosion;

	protected override void DeadDisposal(){
		ParticleFactory.CreateParticle( ParticleFactory.e_Particle.FAILY_EXPLOSION, transform.position );
		AudioManager.PlaySound( "FailyExplosion", false );
		SmartDestroy( gameObject );
	}

	protected override void KilledByPlayer(){
		CounterFactory.CreateCounterGenerator( transform.position, 1.5f, 1.5f, 6, 0.1f, true, true );
	}
}
