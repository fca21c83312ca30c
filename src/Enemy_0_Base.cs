/*
 * On death it spawns an explosion particle, plays its sound and removes the object; a kill by the
 * player adds nothing more.
 */
using UnityEngine;

public class Enemy_0_Base : LesserEnemy {
	
	[SerializeField]
	protected GameObject DeadExplosion;
	
	protected override void DeadDisposal(){
		ParticleFactory.CreateParticle( ParticleFactory.e_Particle.FAILY_EXPLOSION, transform.position );
		AudioManager.PlaySound( "FailyExplosion", false );
		SmartDestroy( gameObject );
	}
	
	protected override void KilledByPlayer(){
	}
}
