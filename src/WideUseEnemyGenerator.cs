/*
 * Spawns EnemyNum copies of PostPrefab one at a time, each at GeneratorPosition plus a random
 * offset per axis, then destroys itself. With the defaults that is 10 spawns 0.1 seconds apart.
 */
using System.Collections;
using UnityEngine;

public class WideUseEnemyGenerator : BaseEnemyGenerator {
	
	public Vector2 RandomMaxRange;
	public Vector2 RandomMixRange;
	public int EnemyNum = 10;
	public float EmitTimeSpan = 0.1f;
	public int RandomSeed = 123456;
	
	protected override void Initialize()
	{
		// The int seed is cast to uint, so a negative value wraps to a large one.
		EachRandom.Seed = (uint)RandomSeed;
		StartCoroutine(GenerateEnemy());
	}
	
	IEnumerator GenerateEnemy()
	{
		for(int i=0;i<EnemyNum;i++){
			Instantiate(PostPrefab,GeneratorPosition + new Vector2(EachRandom.getFlatfRange(RandomMixRange.x,RandomMaxRange.x),EachRandom.getFlatfRange(RandomMixRange.y,RandomMaxRange.y)),Quaternion.identity);
			yield return new WaitForSeconds(EmitTimeSpan);
		}
		
		Destroy(gameObject);
	}
	
}
