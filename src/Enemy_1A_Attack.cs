/*
 * Dives 5 units over 1 s, then fires one aimed shot and climbs to y = 7 over 5 s, chained through
 * iTween completion callbacks.
 */
using UnityEngine;

public class Enemy_1A_Attack : Enemy_1A_Base {
	
	
	protected override void Initialize(){
		Move1 ();
	}
	
	void Move1(){
		// iTween calls "Move2" by name on this object when the tween ends, so renaming Move2
		// breaks the chain.
		iTween.MoveAdd( gameObject, iTween.Hash(
			"y", -5f,
			"time", 1f,
			"easetype", iTween.EaseType.easeOutSine,
			"oncomplete", "Move2"
		) );
	}
	
	void Move2(){
		Shoot();
		iTween.MoveTo( gameObject, iTween.Hash(
			"y", 7f,
			"time", 5f,
			"easetype", iTween.EaseType.easeInSine,
			"oncomplete", "Move3"
		) );
	}
	
	void Move3(){
	}
	
	void Shoot(){
		
		// Creates a single red rice-shaped shot and fires it with SDType.PLAYER.
		ShotA Shot = BulletFactory.CreateShotA( transform.position, BulletFactory.ShotAType.RICE_BLACK, ShotAInfo.Color.RED );
		Shot.SetFirstShotData( 3, 0, 0, 0, null, ShotA.SDType.PLAYER, false, false, null );
		Shot.FireShot( false );
		
	}
}
