/*
 * Keeps a reusable pool of counter generators. MakeCounterPool fills the pool with 128 inactive
 * instances, one per frame, under a parent object created in Awake. CreateCounterGenerator takes
 * an inactive entry, or grows the pool, activates it, places it, copies its size, count, span and
 * enable flags, then restarts it. An entry counts as free whenever its GameObject is inactive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CounterFactory : MonoBehaviour {

#region staticVariable
static private CounterFactory Ins = null;
#endregion

#region inspector
/// <summary>
/// Created in Awake; every counter, pooled or added later, is parented under it.
/// </summary>
private GameObject CounterParent;
[SerializeField]
private GameObject insCounterPrefab;
#endregion

#region member variable
private List<CounterGenerator> CounterGeneratorList = new List<CounterGenerator>(); //カウンタージェネレーターのインスタンス
private int cacheIndex;
#endregion

	void Awake () {
		Ins = this;
		CounterParent = new GameObject ("CounterParent");
	}

	/// <summary>
	/// 
	/// プールの作成
	/// 
	/// </summary>
	public static IEnumerator MakeCounterPool()
	{
		if(Ins)
		{
			// Must be started as a coroutine; it builds 128 inactive counters, one per frame, and
			// does nothing without a factory instance.
			for(int i=0; i<128; i++)
			{
				CounterGenerator CG = (Instantiate (Ins.insCounterPrefab) as GameObject).GetComponent<CounterGenerator>();
				CG.gameObject.SetActive(false);
				CG.gameObject.transform.parent = Ins.CounterParent.transform;

				Ins.CounterGeneratorList.Add(CG);
				yield return 0;
			}
		}
	}

	/// <summary>
	/// 
	/// カウンターをプールから撮ってくる
	/// 
	/// </summary>
	/// <returns>The counter generator from pool.</returns>
	CounterGenerator GetCounterGeneratorFromPool()
	{
		// Round-robin scan that starts after the last slot handed out. It needs a non-empty list,
		// since the count is the modulo divisor.
		cacheIndex = (cacheIndex +1)%CounterGeneratorList.Count;
		for(int i=0; i<CounterGeneratorList.Count; ++i )
		{
			if( CounterGeneratorList[cacheIndex].gameObject.activeInHierarchy == false)
			{
				CounterGeneratorList[cacheIndex].gameObject.SetActive(true);

				return CounterGeneratorList[cacheIndex];
			}
			cacheIndex = (cacheIndex +1)%CounterGeneratorList.Count;
		}

		//プールの拡張
		CounterGenerator CG = (Instantiate (Ins.insCounterPrefab) as GameObject).GetComponent<CounterGenerator>();
		CG.gameObject.SetActive (true);
		CG.gameObject.transform.parent = Ins.CounterParent.transform;

		CounterGeneratorList.Add(CG);
		print ("CounterGenerator Pool Extend "+CounterGeneratorList.Count);

		return CG;
	}


	/// <summary>
	/// 
	/// カウンタージェネレータを生成
	/// 
	/// </summary>
	public static void CreateCounterGenerator( Vector2 Position, float XSize, float YSize ,int GenerateCount, float GenerateSpan, bool ItemEnable=true, bool BulletEnable=true)
	{
		if(Ins)
		{
			CounterGenerator NewCG = Ins.GetCounterGeneratorFromPool();
			NewCG.transform.position = Position;
			NewCG.XSize = XSize;
			NewCG.YSize = YSize;
			NewCG.GenerateCount = GenerateCount;
			NewCG.GenerateSpan = GenerateSpan;
			NewCG.ItemEnable = ItemEnable;
			NewCG.BulletEnable = BulletEnable;
			// Restart is called last, after the position and every setting have been assigned.
			NewCG.Restart();
		}
	}
}
