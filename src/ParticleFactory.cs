/*
 * Creates effect objects by kind through static calls on the last-awakened instance. Four kinds
 * come from pools of MyTextureAnimation objects that MakeParticlePool fills when run as a
 * coroutine; the boss kinds are instantiated fresh on every call. An inactive pool object counts
 * as free, and an exhausted pool grows by one.
 */
using UnityEngine;

public class ParticleFactory : MonoBehaviour {
	private static ParticleFactory Ins;//唯一のインスタンス
	private GameObject ParticleParent;
	private int cacheIndex = 0;

	/// <summary>
	/// These values index Prefabs, so the inspector array must follow this order.
	/// </summary>
	public enum e_Particle {
		BOSS_SMOKE = 0,
		BOSS_EXPLOSION,
		BOSS_SHOCKWAVE,
		FAILY_EXPLOSION,
		BOSS_SPARK,
		ENEMY_CIRCLE_EXPLOSION,
		MAGIC_CIRCLE_EXPLOSION,
		BIG_FAILY_EXPLOSION,
	}

	[SerializeField] private GameObject[] Prefabs;//SerializeFieldにするのを忘れずに
	/// <summary>
	/// One list per pooled kind: 0 FAILY_EXPLOSION, 1 ENEMY_CIRCLE_EXPLOSION, 2
	/// MAGIC_CIRCLE_EXPLOSION, 3 BIG_FAILY_EXPLOSION. MakeParticlePool and getParticleFromPool must
	/// agree on this mapping.
	/// </summary>
	private System.Collections.Generic.List<MyTextureAnimation>[] TexAnimationListAry = new System.Collections.Generic.List<MyTextureAnimation>[4];


	//=========================================
	// フレームワーク
	//=========================================

	void Awake()
	{
		// A later Awake replaces this reference, and the static methods then use the newer
		// instance.
		Ins = this;

		ParticleParent = new GameObject("ParticleParent");

		for (int i = 0; i < TexAnimationListAry.Length; i++) {
			TexAnimationListAry[i] = new System.Collections.Generic.List<MyTextureAnimation>();
		}
	}

	/// <summary>
	/// Yields after each object, so building all 448 (128 × 3 + 64) takes as many frames. Pooled
	/// particles requested before it finishes just grow their pool. Without an instance it ends at
	/// once.
	/// </summary>
	public static System.Collections.IEnumerator MakeParticlePool()
	{
		if (Ins) {


			GameObject obl;
			MyTextureAnimation MyTexAnim;


			//パーティクルプール　Failyの爆発から
			for (int i = 0; i < 128; ++i) {
				//キャッシュの作成・初期化
				obl = Instantiate(Ins.Prefabs[(int)e_Particle.FAILY_EXPLOSION]) as GameObject;
				// Kept inactive so getParticleFromPool sees it as free.
				obl.SetActive(false);
				obl.transform.parent = Ins.ParticleParent.transform;

				MyTexAnim = obl.GetComponent<MyTextureAnimation>();
				Ins.TexAnimationListAry[0].Add(MyTexAnim);

				yield return 0;
			}


			//パーティクルプール　敵の楕円　からとか
			for (int i = 0; i < 128; ++i) {
				//キャッシュの作成・初期化
				obl = Instantiate(Ins.Prefabs[(int)e_Particle.ENEMY_CIRCLE_EXPLOSION]) as GameObject;
				obl.SetActive(false);
				obl.transform.parent = Ins.ParticleParent.transform;

				MyTexAnim = obl.GetComponent<MyTextureAnimation>();
				Ins.TexAnimationListAry[1].Add(MyTexAnim);

				yield return 0;
			}


			//パーティクルプール　敵の魔方陣　からとか
			for (int i = 0; i < 128; ++i) {
				//キャッシュの作成・初期化
				obl = Instantiate(Ins.Prefabs[(int)e_Particle.MAGIC_CIRCLE_EXPLOSION]) as GameObject;
				obl.SetActive(false);
				obl.transform.parent = Ins.ParticleParent.transform;

				MyTexAnim = obl.GetComponent<MyTextureAnimation>();
				Ins.TexAnimationListAry[2].Add(MyTexAnim);

				yield return 0;
			}

			//パーティクルプール　大きいFailyの爆発から
			for (int i = 0; i < 64; ++i) {
				//キャッシュの作成・初期化
				obl = Instantiate(Ins.Prefabs[(int)e_Particle.BIG_FAILY_EXPLOSION]) as GameObject;
				obl.SetActive(false);
				obl.transform.parent = Ins.ParticleParent.transform;

				MyTexAnim = obl.GetComponent<MyTextureAnimation>();
				Ins.TexAnimationListAry[3].Add(MyTexAnim);

				yield return 0;
			}
		}
	}

	/// <summary>
	/// パーティクルを取得する（なければ作る）。
	/// パーティクルプールからとってくる
	/// </summary>
	private MyTextureAnimation getParticleFromPool(int index)
	{
		//必要分
		for (int i = 0; i < TexAnimationListAry[index].Count; i++) {
			// Linear scan for the first inactive entry, which is restarted through StartAnimation.
			if (!TexAnimationListAry[index][i].gameObject.activeInHierarchy) {
				TexAnimationListAry[index][i].StartAnimation();
				return TexAnimationListAry[index][i];
			}
		}

		//対応したプレファブを検索
		int prefabIndex = 0;
		// The switch only maps to a prefab; an index outside 0–3 has already failed on
		// TexAnimationListAry above.
		switch(index) {
		case 0: //FAILY
			prefabIndex = (int)e_Particle.FAILY_EXPLOSION;
			break;
		case 1: //敵サークル
			prefabIndex = (int)e_Particle.ENEMY_CIRCLE_EXPLOSION;
			break;
		case 2: //敵の魔方陣
			prefabIndex = (int)e_Particle.MAGIC_CIRCLE_EXPLOSION;
			break;
		case 3: //大きいFaily
			prefabIndex = (int)e_Particle.BIG_FAILY_EXPLOSION;
			break;
		}


		//足りなかったら作る。
		MyTextureAnimation MyTexAnim = (Instantiate(Prefabs[prefabIndex]) as GameObject).GetComponent<MyTextureAnimation>();
		MyTexAnim.StartAnimation();
		MyTexAnim.transform.parent = Ins.ParticleParent.transform;
		// Adding the new entry to the list lets later calls reuse it.
		TexAnimationListAry[index].Add(MyTexAnim);
		print("Particle Pool Extend " + index.ToString() + " Index " + TexAnimationListAry[index].Count.ToString());

		return MyTexAnim;
	}

	public static GameObject CreateParticle(e_Particle particle, Vector3 position)
	{
		if (Ins) {
			GameObject particleOBJ = null;

			// Returns null only when no instance exists, since every enum value has a case.
			switch(particle) {
				case e_Particle.BOSS_EXPLOSION:
				// Boss effects are fresh instances; nothing here tracks or removes them.
				particleOBJ = Instantiate(Ins.Prefabs[(int)e_Particle.BOSS_EXPLOSION], position, Quaternion.identity) as GameObject;
				break;

				case e_Particle.BOSS_SHOCKWAVE:
				particleOBJ = Instantiate(Ins.Prefabs[(int)e_Particle.BOSS_SHOCKWAVE], position, Quaternion.identity) as GameObject;
				break;

				case e_Particle.BOSS_SMOKE:
				particleOBJ = Instantiate(Ins.Prefabs[(int)e_Particle.BOSS_SMOKE], position, Quaternion.identity) as GameObject;
				break;

			case e_Particle.FAILY_EXPLOSION:
				particleOBJ = Ins.getParticleFromPool(0).gameObject;
				
				// Pooled objects are positioned here because the pool call takes no position.
				particleOBJ.transform.position = position;
				break;

			case e_Particle.BOSS_SPARK:
				particleOBJ = Instantiate(Ins.Prefabs[(int)e_Particle.BOSS_SPARK], position, Quaternion.identity) as GameObject;
				break;

			case e_Particle.ENEMY_CIRCLE_EXPLOSION:
				particleOBJ = Ins.getParticleFromPool(1).gameObject;

				particleOBJ.transform.position = position;
				break;

			case e_Particle.MAGIC_CIRCLE_EXPLOSION:
				particleOBJ = Ins.getParticleFromPool(2).gameObject;

				particleOBJ.transform.position = position;
				break;

			case e_Particle.BIG_FAILY_EXPLOSION:
				particleOBJ = Ins.getParticleFromPool(3).gameObject;

				particleOBJ.transform.position = position;
				break;
			}


			return particleOBJ;
		}

		return null;
	}
}
