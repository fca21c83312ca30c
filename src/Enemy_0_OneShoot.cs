/*
 * Enemy that sways endlessly between (3, 3.5) and (−3, 3.5), taking 2 s per leg with sine easing
 * and pausing between legs.
 */
using UnityEngine;
using System.Collections;

public class Enemy_0_OneShoot : Enemy_0_Base {


	protected override void Initialize(){
		Move1 ();
		SpriteController.AutoTurn = true;
	}
	
	void Move1(){
		StartCoroutine( AnimeMove() );
	}
	IEnumerator AnimeMove(){
		while( true ){
			Move( transform.position, new Vector2(3, 3.5f), 2, MovingOrder.moveType.OutSine );
			// Together the waits make 3 s per leg, so each 2 s move ends about 1 s before the next
			// one begins.
			yield return new WaitForSeconds( 2 );
			yield return new WaitForSeconds( 1 );
			Move( transform.position, new Vector2(-3, 3.5f), 2, MovingOrder.moveType.OutSine );
			yield return new WaitForSeconds( 2 );
			yield return new WaitForSeconds( 1 );
		}
	}

	void Move2(){
		Shoot();
	}

	void Move3(){
	}

	void Shoot(){
	}
}
