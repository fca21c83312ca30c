/*
 * A pooled magic-circle familiar with an appearing effect. It shrinks from three times its scale
 * toward zero while fading in from transparent, then restores its scale, turns collision back on
 * and starts any unique action. While alive, the body turns at 120°/s and each child turns back at
 * 180°/s locally. LateUpdate copies the main renderer's colour to the children, so they share its
 * fade and damage flash.
 */
using UnityEngine;
using System.Collections;

public class MagicCircle_FamiliarEnemy : FamiliarEnemy {
	
	SpriteRenderer[] ChildSRers;
	Vector3 DefaultScale;
	Color DefaultColor;
	
	public override void startEnemy(){
		base.startEnemy ();
		SSV.CollideEnabled = false;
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
		// SRer is set by FamiliarEnemy.Awake, which has already run through base.Awake.
		DefaultColor = SRer.color;
	}
	
	protected override void MainLoop(){
		transform.Rotate( new Vector3( 0, 0, GameMaster.dt * 120 ) );
		foreach( SpriteRenderer S in ChildSRers ){
			// Against the parent's +120°/s, the children turn at a net −60°/s in world space.
			S.gameObject.transform.Rotate( new Vector3( 0, 0, - GameMaster.dt * 180 ) );
		}
	}
	
	IEnumerator StartEffectThread( float StartSize, float time ){
		float StartTime = GameMaster.NowFrameTime;
		while( true ){
			float t = ( GameMaster.NowFrameTime - StartTime ) / time;
			if( t >= 1 ){
				break;
			}
			transform.localScale = DefaultScale * StartSize * ( 1 - t );
			Color C = DefaultColor;
			// For example, at t = 0.5 the scale is 1.5 times the default and the alpha is half the
			// default.
			C.a = DefaultColor.a * t;
			SRer.color = C;
			yield return 0;
		}
		transform.localScale = DefaultScale;
		SSV.CollideEnabled = true;
		// Collision comes back as in the circle version; the behaviour script starts after the
		// fade.
		if( m_CUniqueAction != null ){
			m_CUniqueAction.Start();
		}
	}
	
	void LateUpdate(){
		base.LateUpdate();
		foreach( SpriteRenderer S in ChildSRers ){
			// Runs after base.LateUpdate, so the children pick up whatever colour the main
			// renderer holds this frame.
			S.color = SRer.color;
		}
	}
	
	protected override void DeadDisposal(){
		base.DeadDisposal();
		ParticleFactory.CreateParticle( ParticleFactory.e_Particle.MAGIC_CIRCLE_EXPLOSION, transform.position );
		AudioManager.PlaySound( "FamiliaCircleDead", false );
	}
}
