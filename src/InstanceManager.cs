/*
 * Pools prefab instances: each ObjectData pre-creates inactive copies of one prefab, and
 * InstantiatePrefab hands out an inactive copy instead of creating a new object. The static
 * methods work only through the spawner set in Awake. Pools fill only when the returned
 * enumerators are iterated, and Destroy merely deactivates a copy for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InstanceManager : MonoBehaviour
{	
	private static InstanceManager spawner;
	public static GameObject ObjectPoolParent;

	[System.Serializable]
	public class ObjectData
	{
		public GameObject prefab;
		public int cacheSize = 10;
		
		private List<GameObject> objects;
		private int cacheIndex;
		
		public IEnumerator Initialize()
		{
			objects = new List<GameObject>();
			for (int i = 0; i < cacheSize; ++i)
			{
				objects.Add(Instantiate(prefab) as GameObject);
				objects[i].SetActive(false);
				objects[i].name += i;//インスタンスに個々の名前を付けます
				// One copy per step, so a large pool spreads its creation over several frames when
				// run as a coroutine.
				yield return null;//Initilize時にロック回避
			}
		}

		public void Dispose(){
			for(int i=0;i<cacheSize;i++){
				UnityEngine.Object.Destroy(objects[i].gameObject);
			}
			objects = null;
		}
		
		/// <summary>
		/// Scans round-robin from cacheIndex for an inactive copy. If all are active, the index has
		/// come back to where the scan began, and that copy is deactivated and reused. The index
		/// then moves past the returned copy; with three copies, index 1 and only copy 2 inactive,
		/// copy 2 is returned and the index becomes 0.
		/// </summary>
		public GameObject GetNextObjectInCache()
		{
			if (objects == null){
				Debug.LogError("GetNextObjectInCache: pool is NOT Created");
				Debug.LogError(prefab);
			}
			
			GameObject cachedObject = null;
			
			for (int i = 0; i < objects.Count; ++i)
			{
				cachedObject = objects[cacheIndex];
				
				if (cachedObject.activeInHierarchy == false)
				{
					break;
				}
				
				cacheIndex = (cacheIndex + 1) % objects.Count;
			}
			
			if (cachedObject.activeInHierarchy)
			{
				cachedObject = objects[cacheIndex];
				Debug.LogWarning("Spawn of " + prefab.name + " exceeds cache size of " + objects.Count + "! Reusing already active object.", cachedObject);
				InstanceManager.Destroy(cachedObject);
			}
			
			cacheIndex = (cacheIndex + 1) % objects.Count;
			
			return cachedObject;
		}
	}
	
	public ObjectData[] caches;

	protected virtual void Awake ()
	{
		spawner = this;
		ObjectPoolParent = new GameObject("ObjectPoolParent");
	}

	//objectToInstantiateはinspector上で見れた方が良い
	public static GameObject InstantiatePrefab (GameObject prefab, Vector3 position, Quaternion rotation)
	{
		if (prefab == null)
		{
			Debug.LogError("prefab must be set to point to a GameObject.");
		}
		
		ObjectData cache = null;
		if (spawner){
			for (int i = 0; i < spawner.caches.Length; ++i)
			{
				if (spawner.caches[i].prefab == prefab)
				{
					cache = spawner.caches[i];
					break;
				}
			}
		}
		
		if (cache == null)
		{
			Debug.LogError("Is is not a pool GameObject.");
			Debug.LogError(prefab);
			return null;
		}
		
		GameObject cachedObject = cache.GetNextObjectInCache();
		cachedObject.transform.localPosition = position;
		cachedObject.transform.localRotation = rotation;
		cachedObject.SetActive(true);
		
		return cachedObject;
	}
	
	/// <summary>
	/// Only deactivates, hiding Object.Destroy inside this class; Dispose calls
	/// UnityEngine.Object.Destroy by full name to truly remove copies.
	/// </summary>
	public static void Destroy (GameObject objectToDestroy)
	{
		if (spawner) {
			objectToDestroy.SetActive(false);
		}
	}
	
	//擬似コルーチン
	public static IEnumerator getCreateObjectPoolThread (int num)
	{
		if (spawner) {
			if (spawner.caches.Length > num) {
				// Returns the enumerator without running it; the pool stays empty until the caller
				// iterates it.
				return spawner.caches[num].Initialize();
			}
			Debug.LogError("ObjectPool Index Is Out Of lange :CreateObjectPool:");
		}
		return null;
	}
	
	public static IEnumerator[] getAllCreateObjectPoolThread ()
	{
		if (spawner) {
			if (spawner.caches.Length != 0) {
				IEnumerator[] rets = new IEnumerator[spawner.caches.Length];
				for (int i = 0; i < spawner.caches.Length; ++i) {
					rets[i] = spawner.caches[i].Initialize();
				}
				return rets;
			}
			Debug.LogError("ObjectPool Index Is Out Of lange :CreateObjectPool:");
		}
		return null;
	}
	
	public static void RemoveObjectPool (int num)
	{
		if (spawner) {
			if (spawner.caches.Length > num) {
				spawner.caches[num].Dispose();
			} else {
				Debug.LogError("ObjectPool Index Is Out Of lange :RemoveObjectPool:");
			}
		}
	}
}
