/*
 * Spawns the prefab at a random x in −3..3 and y = 7 every 15/225 s (about 15 per second), up to
 * 200000 times, then destroys itself. EachRandom gets a fixed seed first, so the x positions
 * repeat from run to run.
 */
using UnityEngine;
using System.Collections;

public class TestEnemyGenerator : BaseEnemyGenerator {

	public GameObject Prefab;

	// Use this for initialization
	void Start () {
		// The seed is set before the first spawn so that the sequence is the same each run.
		EachRandom.Seed = 12345;
		StartCoroutine( Put2() );
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Same spawning as Put2, but without a limit and without removing itself.
	/// </summary>
	IEnumerator Put(){
		while( true ){
			Instantiate( Prefab, new Vector3( EachRandom.getFlatfRange(-3, 3), 7, 0 ), Quaternion.identity );
			yield return new WaitForSeconds( 15.0f / 225.0f );
		}
	}
	IEnumerator Put2(){
		for( int i = 0; i < 200000; i++ ){
			Instantiate( Prefab, new Vector3( EachRandom.getFlatfRange(-3, 3), 7, 0 ), Quaternion.identity );
			yield return new WaitForSeconds( 15.0f / 225.0f );
		}
		Destroy( gameObject );
	}
}
