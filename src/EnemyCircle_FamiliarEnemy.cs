/*
 * A pooled circle-shaped familiar that plays an appearing effect before it becomes active. On
 * startEnemy, collision is turned off while a coroutine shrinks the circle from three times its
 * scale toward zero, then restores the scale. After that, collision is turned back on and any
 * unique action is started. While alive, the body turns at 180°/s and each child turns back at
 * 360°/s locally.
 */
using UnityEngine;
using System.Collections;

public class EnemyCircle_FamiliarEnemy : FamiliarEnemy {

	SpriteRenderer[] ChildSRers;
	Vector3 DefaultScale;

	public override void startEnemy(){
		base.startEnemy ();
		SSV.CollideEnabled = false;
		// Starts at 3x scale and shrinks toward zero over about a third of a second, then snaps
		// to normal.
		StartCoroutine( StartEffectThread( 3.0f, 0.333333f ) );
		AudioManager.PlaySound( "FamiliaCircleAppear", false );
	}
	
	protected override void Awake(){
		base.Awake ();
		// Child renderers are cached once, since pooled instances are reused.
		ChildSRers = new SpriteRenderer[this.transform.childCount];
		for( int i = 0; i < this.transform.childCount; i++ ){
			ChildSRers[i] = transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>();
		}
		DefaultScale = transform.localScale;
	}

	protected override void MainLoop(){
		transform.Rotate( new Vector3( 0, 0, GameMaster.dt * 180 ) );
		foreach( SpriteRenderer S in ChildSRers ){
			// Against the parent's +180°/s, the children turn at a net −180°/s in world space.
			S.gameObject.transform.Rotate( new Vector3( 0, 0, - GameMaster.dt * 360 ) );
		}
	}
	
	IEnumerator StartEffectThread( float StartSize, float time ){
		float StartTime = GameMaster.NowFrameTime;
		while( true ){
			// Fraction of the effect elapsed. For example, 0.1667 s into 0.3333 s gives t = 0.5,
			// so the scale is 1.5 times the default.
			float t = ( GameMaster.NowFrameTime - StartTime ) / time;
			if( t >= 1 ){
				break;
			}
			transform.localScale = DefaultScale * StartSize * ( 1 - t );
			yield return 0;
		}
		transform.localScale = DefaultScale;
		SSV.CollideEnabled = true;
		if( m_CUniqueAction != null ){
			m_CUniqueAction.Start();
		}
	}

	void LateUpdate(){
		base.LateUpdate();
	}

	protected override void DeadDisposal(){
		base.DeadDisposal();
		// base.DeadDisposal returns the object to the pool first; the particle still spawns at the
		// last position.
		ParticleFactory.CreateParticle( ParticleFactory.e_Particle.ENEMY_CIRCLE_EXPLOSION, transform.position );
		AudioManager.PlaySound( "FamiliaCircleDead", false );
	}
}
