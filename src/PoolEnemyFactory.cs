/*
 * Spawns enemy objects from per-prefab pools through static calls on the last-awakened instance.
 * Each ObjectData in caches holds clones of one prefab, and the caller must run the enumerator
 * from getCreateObjectPoolThread as a coroutine before spawning from that pool.
 * CreateFamiliarEnemy maps an OEType to a prefab, finds the matching pool and activates its next
 * free object. Destroy hides an object and parents it under PoolEnemyParent for reuse.
 */
using UnityEngine;
using System.Collections;

public class PoolEnemyFactory : MonoBehaviour {

	private static PoolEnemyFactory spawner;

	public ObjectData[] caches;

	public static GameObject PoolEnemyParent;

	public enum OEType{
		MAGIC_CIRCLE = 0,
		VOID,
		ENEMY_CIRCLE,
	}

	/// <summary>
	/// Indexed by OEType; each prefab here must also be the prefab of some entry in caches.
	/// </summary>
	[SerializeField] private GameObject[] ObjectEnemyPrefab;

	//=========================================
	// アプリケーション
	//=========================================

	protected virtual void Awake() {
		spawner = this;
		
		PoolEnemyParent = new GameObject("PoolEnemyParent");
	}

	/*敵を作る(あったね)*/
	private static GameObject InstantiatePrefab(GameObject prefab, Vector3 position, Quaternion rotation) {
		// A null prefab is only logged; the search then matches only a cache whose prefab is also
		// unset.
		if (prefab == null) {
			Debug.LogError("prefab must be set to point to a GameObject.");
		}
		ObjectData cache = null;
		if (spawner) {
			for (int i=0; i<spawner.caches.Length; i++) {
				// Pools are matched by prefab reference, and the first match wins.
				if (spawner.caches[i].prefab == prefab) {
					cache = spawner.caches[i];
					break;
				}
			}
		}
		if (cache == null) {
			Debug.LogError("Is is not a pool GameObject.");
			Debug.LogError(prefab);
			return null;
		}
		
		// Get the next object
		GameObject instance = cache.GetNextObjectInCache();
		// Local values equal world values while the object is unparented, or under PoolEnemyParent
		// at its default origin pose.
		instance.transform.localPosition = position;
		instance.transform.localRotation = rotation;
		instance.SetActive( true );
		
		return instance;
		
	}

	/*壊す*/
	public static void Destroy(GameObject objectToDestroy) {
		if (spawner) {
			objectToDestroy.SetActive( false );
			// The object stays in its pool's list, so being inactive is what makes it available
			// again.
			objectToDestroy.transform.parent = PoolEnemyParent.transform;
		}
	}

	/*オブジェクトプールを生成するコルーチンを呼び出す*/
	public static IEnumerator getCreateObjectPoolThread(int num){
		if (spawner) {
			if (spawner.caches.Length > num) {
				// Returns the enumerator unstarted; nothing is created until it runs, for example
				// through StartCoroutine.
				return spawner.caches[num].Initialize();
			}
			else{
				Debug.LogError("ObjectPool Index Is Out Of lange :CreateObjectPool:");
				return null;
			}
		}
		return null;
	}
	public static void RemoveObjectPool(int num) {
		if (spawner) {
			if (spawner.caches.Length > num) {
				spawner.caches[num].Dispose();
			}
			else{
				Debug.LogError("ObjectPool Index Is Out Of lange :RemoveObjectPool:");
			}
		}
	}


	public static FamiliarEnemy CreateFamiliarEnemy(Vector2 Position, OEType oet) {
		if (spawner) {
			GameObject instannce = InstantiatePrefab(spawner.ObjectEnemyPrefab[(int)oet], Position, Quaternion.identity);
			FamiliarEnemy FE = instannce.GetComponent<FamiliarEnemy>();
			return FE;
		}
		return null;
	}

	/*オブジェクトの実体生成・保持と、次に生成すべきオブジェクトの取得を行う。アレの概念。*/
	[System.Serializable]
	public class ObjectData {
		public GameObject prefab;
		public int cacheSize = 10;
		private System.Collections.Generic.List<GameObject> objects;
		private int cacheIndex = 0;

		/// <summary>
		/// Yields after each clone, one per frame. Each clone's name gets its index appended, so
		/// Foo(Clone) becomes Foo(Clone)3.
		/// </summary>
		public IEnumerator Initialize() {
			objects = new System.Collections.Generic.List<GameObject>();
			for (int i = 0; i < cacheSize; i++) {
				objects.Add(Instantiate(prefab) as GameObject);
				objects[i].SetActive(false);
				objects[i].name += i;
				yield return 0;
			}
		}

		/// <summary>
		/// Disposes all of the GameObjects in the cache.
		/// </summary>
		public void Dispose() {
			for (int i= 0; i < cacheSize; i++) {
				// Object.Destroy is written out because an unqualified Destroy here would bind to
				// PoolEnemyFactory.Destroy, which only hides the object.
				Object.Destroy(objects[i].gameObject);
			}
			// Until Initialize runs again, GetNextObjectInCache logs that the pool is not created.
			objects = null;
		}

		/// <summary>
		/// Round-robin search starting at cacheIndex, checking at most Count slots. If all are
		/// active, the oldest slot, where the search began, is reused. Example: Count 10,
		/// cacheIndex 3, all busy: slots 3..9 and 0..2 are checked, object 3 is returned, and
		/// cacheIndex ends at 4.
		/// </summary>
		public GameObject GetNextObjectInCache() {
			if (objects == null) {
				Debug.LogError("GetNextObjectInCache: pool is NOT Created");
				Debug.LogError(prefab);
			}
			GameObject cachedObject = null;
			for (int i = 0; i < objects.Count; i++) {
				cachedObject = objects[cacheIndex];
				if (!cachedObject.activeInHierarchy) {
					break;
				}
				cacheIndex = (cacheIndex + 1) % objects.Count;
			}
			
			if (cachedObject.activeInHierarchy) {
				cachedObject = objects[cacheIndex];
				Debug.LogWarning("Spawn of " + ((Object)prefab).name + " exceeds cache size of " + objects.Count + "! Reusing already active object.", cachedObject);

				InstanceManager.Destroy(cachedObject);
			}
			
			cacheIndex = (cacheIndex + 1) % objects.Count;
			return cachedObject;
		}
	}

}
