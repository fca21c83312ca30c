/*
 * Test enemy that follows the first iTweenPath on its object over 8 s at constant speed and fires
 * a CreateNWay volley every 2.6 s. Shooting1 holds a more elaborate pattern, with five shots each
 * carrying chained extra shots.
 */
using UnityEngine;
using System.Collections;

public class Enemy_1A_TestMove : Enemy_1A_Base {

	protected override void Initialize(){
		// Needs at least one iTweenPath component; Pth[0] throws otherwise.
		iTweenPath[] Pth = GetComponents<iTweenPath>();
		iTween.MoveTo( gameObject,
		              iTween.Hash(
			"path", Pth[0].nodes.ToArray(),
			"time", 8f,
			"easetype", iTween.EaseType.linear
			)
		);
		StartCoroutine( Shooting2 () );
	}

	IEnumerator Shooting2(){
		while( true ){
			yield return new WaitForSeconds( 2.6f );
			// Each volley's shots are created first and then fired together in the loop below.
			ShotA[] ShotAry = BulletFactory.CreateNWay( BulletFactory.ShotAType.RICE_BLACK, ShotAInfo.Color.RED,
			                                   transform.position, 5, 2.5f, 3, 0, 8, 0,
			                                   5, ShotA.SDType.PLAYER, true, true, null, null );
			foreach( ShotA sh in ShotAry ){
				sh.FireShot( false );
			}
		}
	}

	IEnumerator Shooting1(){
		while( true ){
			yield return new WaitForSeconds( 2.6f );
			// Skipping a volley still uses up its 2.6 s wait.
			if( IsOutOfField ){
				continue;
			}
			float speed = 5 + Random.value;
			// The base angle is random in 250–290°, with the five shots spaced 5° apart. Speed is
			// random in 5–6.
			float angle = 250 + Random.value * 40;
			for( int i = 0; i < 5; i++ ){
				ShotA Shot = BulletFactory.CreateShotA( transform.position, BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.ORANGE );
				Shot.SetFirstShotData( speed, angle + i * 5, 0, 0, null, ShotA.SDType.ABSOLUTE, false, false, null );
				Shot.SetShotData( 0.5f, null, -50, 0, 100, null, ShotA.SDType.SEQUENCE );
				Shot.SetShotData( 4f, null, 0, -0.5f, 0, 2, ShotA.SDType.PLAYER );
				ShotA Add = BulletFactory.CreateShotA( Vector3.zero, BulletFactory.ShotAType.RICE_BLACK, ShotAInfo.Color.AQUA );
				Add.SetFirstShotData( null, 180, null, 20, null, ShotA.SDType.SEQUENCE, true, true, null );
				// Attaches Add to Shot with 0.6. Add in turn carries Add2 with 0.7 and a kill time
				// of 0.7.
				Shot.AddShot( 0.6f, Add, false );
				ShotA Add2 = BulletFactory.CreateShotA( Vector3.zero, BulletFactory.ShotAType.RICE_BLACK, ShotAInfo.Color.PURPLE );
				Add2.SetFirstShotData( null, 90, null, 15, null, ShotA.SDType.SEQUENCE, true, false, null );
				Add2.SetShotData( 0.4f, 10, 0, 0, 0, null, ShotA.SDType.PLAYER );
				Add.AddShot( 0.7f, Add2, false );
				Add.SetKillTime( 0.7f, true );
				Shot.FireShot( false );
			}
		}
	}

}
