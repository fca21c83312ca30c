/*
 * Pools and spawns bullets. Awake caches the components of each bullet-type prefab in an array
 * indexed by ShotAType. MakeShotAPool then fills the pool with 1000 hidden copies of one default
 * bullet, one per frame, and registers each copy with the collision manager and the update list.
 * CreateShotA claims a sleeping pooled bullet in round-robin order, growing the pool when none is
 * free, and restyles it from the cached data for the chosen type and color. The single, N-way,
 * parallel and series helpers build on CreateShotA to set motion and delay, and their 01 forms
 * also fire the bullets. Update drives each active bullet's MyUpdate every frame, then runs the
 * global clear when STGManager requests it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BulletFactory : MonoBehaviour {

#region StaticVariables
/// <summary>
/// Set in Awake; static methods reach instance data through it, and MakeShotAPool, CreateShotA and
/// the ShotAList getter do nothing or return null while it is null.
/// </summary>
private static BulletFactory Ins = null;

/// <summary>
/// Created in Awake; every pooled bullet, including ones added when the pool grows, is parented
/// under it.
/// </summary>
public static GameObject BulletParent;

[HideInInspector]
public static List<ShotA> ShotAList
{
	// Exposes the same list Update iterates, which holds every created ShotA, sleeping ones
	// included; it is null when no factory exists.
	get{ if(Ins){ return Ins.m_ShotAList; }return null;} //所持するプールリスト
}
#endregion

#region inspectors
[SerializeField]
private GameObject[] ShotAPrefabs; //自弾の変換するタイプのプレハブ配列
[SerializeField]
private GameObject DefaultShotA;
#endregion

#region member variable
/// <summary>
/// Built once in Awake, parallel to ShotAPrefabs, so spawning copies cached values instead of
/// calling GetComponent for each bullet.
/// </summary>
private CShotAPrefabComponents[] ShotAPrefabComponentAry;

/// <summary>
/// The free-slot search scans this list and pool growth appends to it.
/// </summary>
private List<CShotAComponents> ShotAPoolList = new List<CShotAComponents>(); //自弾のプール
/// <summary>
/// Every created ShotA in creation order; Update walks this list to drive the active bullets.
/// </summary>
private List<ShotA> m_ShotAList = new List<ShotA>();

/// <summary>
/// Incremented for each created bullet and applied as its sortingOrder, so later-created bullets
/// draw above earlier ones in the same sorting layer.
/// </summary>
private int LayerOrder;
/// <summary>
/// Round-robin cursor for the free-slot search; it is left on the last slot handed out.
/// </summary>
private int cacheIndex;
/// <summary>
/// Recounted from zero in each Update.
/// </summary>
private int activeShotNum;
#endregion

#region sub Class
/// <summary>
/// Components of one pooled bullet, fetched once at creation so that spawning needs no lookups.
/// </summary>
private class CShotAComponents
{
	public GameObject	Obj;
	public ShotA ShA;
	public My_SSV_Collider	SSV;
	public SpriteRenderer 	SRer;
}

/// <summary>
/// Per-type template data read from one bullet prefab and from the create and dead effect prefabs
/// it references.
/// </summary>
private class CShotAPrefabComponents
{
	public GameObject GObj;
	public ShotAInfo ShAInfo;
	public My_SSV_Collider	SSV;
	public SpriteRenderer 	SRer;
	public BulletCreateEffectInfo BCEInfo;
	public BulletDeadEffectInfo	BDEInfo;
	public SpriteRenderer	BCE_SRer;
	public SpriteRenderer	BDE_SRer;
}
#endregion

//############################################################################//
#region               MonoBehaviour Methods
//############################################################################//
	public void Awake () {
		// Ins and BulletParent must exist before MakeShotAPool runs, because the coroutine returns
		// at once without Ins and parents each bullet under BulletParent.
		Ins = this;
		BulletParent = new GameObject ("EnemyBulletParent");
		CreatePrefabInformations();
	}
	// Use this for initialization
	void Start () {}

	void OnGUI () {}
	
	// Update is called once per frame
	void Update () {
		// Resetting the counter here means it reflects only the bullets active this frame.
		activeShotNum = 0;
		for(int i = 0; i < m_ShotAList.Count; i++)
		{
			var shot = m_ShotAList[i];
			// Pooled bullets stay inactive until spawned, so only bullets in play are moved.
			if(shot.gameObject.activeInHierarchy)
			{
				shot.MyUpdate();
				activeShotNum++;
			}
		}
		// Checked after the update loop, so a clear requested this frame happens after the bullets
		// have moved.
		if(STGManager.DeleteAllBulletFlag)
		{
			STGManager.DeleteAllBullet();
		}
	}
//############################################################################//
#endregion
//############################################################################//

	/// <summary>
	/// 	
	/// 弾プレハブの取得
	/// 
	/// </summary>
	void CreatePrefabInformations()
	{
		// Entry i of the cache corresponds to ShotAPrefabs[i]. Each prefab needs a ShotAInfo that
		// references both effect prefabs, because the lookups below read through those references.
		int iMaxArray = ShotAPrefabs.Length;
		ShotAPrefabComponentAry = new CShotAPrefabComponents[iMaxArray];
		for(int i=0; i<iMaxArray; i++)
		{
			ShotAPrefabComponentAry[i] = new CShotAPrefabComponents();
			//プレハブ情報取得
			ShotAPrefabComponentAry[i].GObj = ShotAPrefabs[i].gameObject;
			ShotAPrefabComponentAry[i].ShAInfo = ShotAPrefabs[i].GetComponent<ShotAInfo>();
			ShotAPrefabComponentAry[i].SSV = ShotAPrefabs[i].GetComponent<My_SSV_Collider>();
			ShotAPrefabComponentAry[i].SRer = ShotAPrefabs[i].GetComponent<SpriteRenderer>();
			// The effect info and renderers come from the effect prefabs referenced by ShotAInfo,
			// not from the bullet prefab itself.
			ShotAPrefabComponentAry[i].BCEInfo
					= ShotAPrefabComponentAry[i].ShAInfo.CreateEffectprefab.GetComponent<BulletCreateEffectInfo>();
			ShotAPrefabComponentAry[i].BDEInfo
					= ShotAPrefabComponentAry[i].ShAInfo.DeadEffectprefab.GetComponent<BulletDeadEffectInfo>();
			ShotAPrefabComponentAry[i].BCE_SRer = ShotAPrefabComponentAry[i].ShAInfo.CreateEffectprefab.GetComponent<SpriteRenderer>();
			ShotAPrefabComponentAry[i].BDE_SRer = ShotAPrefabComponentAry[i].ShAInfo.DeadEffectprefab.GetComponent<SpriteRenderer>();
		}
	}

	/// <summary>
	/// 	
	/// 弾プールの作成
	/// 
	/// </summary>
	public static IEnumerator MakeShotAPool()
	{
		// Must be started as a coroutine; without a factory instance it ends immediately and the
		// pool stays empty.
		if(Ins)
		{
			// Yields after each bullet, so the 1000 instantiations are spread over 1000 frames
			// instead of falling into one.
			for(int i=0; i<1000; i++)
			{
				CShotAComponents AddShotCmp = new CShotAComponents();
				Ins.SetNewShotACmps (ref AddShotCmp);
				Ins.ShotAPoolList.Add(AddShotCmp);
				yield return 0;
			}
		}
	}

	/// <summary>
	/// 
	/// 新しい自弾情報の作成
	/// 
	/// </summary>
	void SetNewShotACmps( ref CShotAComponents AddShotCmp )
	{
		// Every pooled bullet starts as the default bullet at the origin; CreateShotA applies the
		// type-specific looks when the bullet is spawned.
		GameObject newShot = Instantiate(DefaultShotA, Vector3.zero, Quaternion.identity) as GameObject;
		AddShotCmp.Obj = newShot;
		AddShotCmp.Obj.transform.parent = BulletParent.transform;
		AddShotCmp.ShA = newShot.GetComponent<ShotA>();
		AddShotCmp.SSV = newShot.GetComponent<My_SSV_Collider>();
		// Collision, rendering and the object itself are switched off, so a pooled bullet neither
		// hits nor draws until it is spawned.
		AddShotCmp.SSV.CollideEnabled = false;
		AddShotCmp.SRer = newShot.GetComponent<SpriteRenderer>();
		AddShotCmp.SRer.sortingOrder = LayerOrder;
		AddShotCmp.SRer.enabled = false;
		//スリープ有効
		AddShotCmp.ShA.SleepingInPool = true;
		//最初は非アクティブ化
		AddShotCmp.Obj.SetActive(false);
		// Example: the first three bullets get sorting orders 0, 1 and 2. Registration with the
		// collision manager and the update list happens for every bullet, including those added by
		// pool growth.
		LayerOrder++;

		//判定マネージャにコライダ登録
		CollisionManager.SetShotACollider(AddShotCmp.SSV);
		//リストに登録
		m_ShotAList.Add(AddShotCmp.ShA);
	}

	/// <summary>
	/// 
	/// プールからShotAObjFrameを拝借する
	/// 
	/// </summary>
	/// <returns>The ShotA OBJ frame from pool.</returns>
	CShotAComponents GetShotAFrameFromPool()
	{
		// Starts one slot past the last one handed out and checks each slot once, wrapping around;
		// with 1000 entries and the cursor at 999, the scan starts at 0. The pool must already
		// hold an entry, since its count is the modulo divisor.
		cacheIndex = (cacheIndex +1)%ShotAPoolList.Count;
		for(int i=0; i<ShotAPoolList.Count; ++i )
		{
			// SleepingInPool, not the active state, marks a free slot; clearing the flag claims
			// the slot before it is returned.
			if( ShotAPoolList[cacheIndex].ShA.SleepingInPool )
			{
				ShotAPoolList[cacheIndex].ShA.SleepingInPool = false;
				return ShotAPoolList[cacheIndex];
			}
			cacheIndex = (cacheIndex +1)%ShotAPoolList.Count;
		}

		//ShotA Poolの拡張
		CShotAComponents AddShotCmp = new CShotAComponents();
		SetNewShotACmps(ref AddShotCmp);
		AddShotCmp.ShA.SleepingInPool = false;
		ShotAPoolList.Add(AddShotCmp);
		print ("ShotA Pool Extend "+ShotAPoolList.Count);

		return AddShotCmp;
	}

	/// <summary>
	/// 
	/// 入れ物だけ作成する
	/// 
	/// </summary>
	public static ShotA CreateShotA( Vector2 posVec, ShotAType ShotType, ShotAInfo.Color color )
	{
		if (Ins)
		{
			// Nothing here activates the object; the returned ShotA is configured but not yet
			// fired.
			CShotAComponents ShotCmp = Ins.GetShotAFrameFromPool();

			// (int)ShotType picks the cached template and (int)color indexes its graphics arrays,
			// so each type's ShotGraphics, EffectGraphics and Sprites must cover every color used.
			// RICE and RICE_BLACK share value 2 and therefore the same template.
			ShotCmp.ShA.ResetShotAProperty(Ins.ShotAPrefabComponentAry[(int)ShotType].ShAInfo.DeleteOverField
											  ,Ins.ShotAPrefabComponentAry[(int)ShotType].ShAInfo.ShotGraphics[(int)color].MainSprite
											  ,Ins.ShotAPrefabComponentAry[(int)ShotType].ShAInfo.AnimeTimeSpan);

			//位置移動
			ShotCmp.Obj.transform.position = posVec;
			// Every type-dependent field is reassigned, because a reused bullet still carries the
			// settings of its previous type.
			ShotCmp.Obj.transform.localScale = Ins.ShotAPrefabComponentAry[(int)ShotType].GObj.transform.localScale;

			//当たり判定情報取得
			ShotCmp.SSV.SSV_Informations  = Ins.ShotAPrefabComponentAry[(int)ShotType].SSV.SSV_Informations;
			//color情報取得
			ShotCmp.SRer.color = Ins.ShotAPrefabComponentAry[(int)ShotType].SRer.color;
			// Reading sharedMaterial takes the prefab's material asset rather than a per-renderer
			// instance of it.
			ShotCmp.SRer.material = Ins.ShotAPrefabComponentAry[(int)ShotType].SRer.sharedMaterial;
			ShotCmp.SRer.sortingLayerID = Ins.ShotAPrefabComponentAry[(int)ShotType].SRer.sortingLayerID;

			//弾消えエフェクト
			ShotCmp.ShA.csBulletDeadEffect.Sprites = Ins.ShotAPrefabComponentAry[(int)ShotType].BDEInfo.EffectGraphics[(int)color].MainSprite;
			// The dead effect gets its sprites by color and its timing, scale and material from
			// this type's dead effect prefab.
			ShotCmp.ShA.csBulletDeadEffect.AnimeSpan = Ins.ShotAPrefabComponentAry[(int)ShotType].BDEInfo.AnimeSpan;
			ShotCmp.ShA.csBulletDeadEffect.gameObject.transform.localScale = Ins.ShotAPrefabComponentAry[(int)ShotType].BDEInfo.gameObject.transform.localScale;
			ShotCmp.ShA.csBulletDeadEffect.SRer.material = Ins.ShotAPrefabComponentAry[(int)ShotType].BDE_SRer.sharedMaterial;

			//弾生成エフェクト
			ShotCmp.ShA.csBulletCreateEffect.SRer.sprite 
						= Ins.ShotAPrefabComponentAry[(int)ShotType].BCEInfo.Sprites[(int)color];
			// As with the dead effect, the create effect's sprite above is chosen by color, while
			// its length, size range, scale and material come from this type's create effect
			// prefab.
			ShotCmp.ShA.csBulletCreateEffect.AnimeLength = Ins.ShotAPrefabComponentAry[(int)ShotType].BCEInfo.AnimeLength;
			ShotCmp.ShA.csBulletCreateEffect.SizeFrom = Ins.ShotAPrefabComponentAry[(int)ShotType].BCEInfo.SizeFrom;
			ShotCmp.ShA.csBulletCreateEffect.SizeTo = Ins.ShotAPrefabComponentAry[(int)ShotType].BCEInfo.SizeTo;
			ShotCmp.ShA.csBulletCreateEffect.gameObject.transform.localScale = Ins.ShotAPrefabComponentAry[(int)ShotType].BCEInfo.gameObject.transform.localScale;
			ShotCmp.ShA.csBulletCreateEffect.SRer.material = Ins.ShotAPrefabComponentAry[(int)ShotType].BCE_SRer.sharedMaterial;

			//弾情報をプレハブコンポーネントから取得
			ShotCmp.ShA.ShotInformationPrefab = Ins.ShotAPrefabComponentAry[(int)ShotType].ShAInfo;

			// Callers then set motion with SetFirstShotData and launch the bullet with FireShot.
			return ShotCmp.ShA;
		}

		return null;
	}

	/// <summary>
	/// 
	/// 自弾生成
	/// 
	/// </summary>
	public static void CreateShot01( ShotAType ShotType 	//発射する弾の種類
									,ShotAInfo.Color color	//弾の色
									,Vector2 posVec			//位置
								 	,float Speed			//速度
								 	,float Angle			//角度
								 	,float Aceleration = 0
								 	,float AngularVelocity = 0
								 	,float? MaxOrMixSpeed = null
								 	,ShotA.SDType ShotDirectionType = ShotA.SDType.ABSOLUTE
								 	,bool bCreateEffectEnabled = false 			//生成エフェクト有効
								 	,bool bMoveCreateEffecting = false 			//遅延の間移動生成エフェクトenabled
								 	,float? DelayTime = null 					//一定時間後に移動を開始する
								 	,bool NoDelayInit = false )
	{
		// Builds one bullet, sets its motion and fires it right away, passing NoDelayInit on to
		// FireShot.
		ShotA csShotA = CreateShotA(posVec,ShotType,color);
		csShotA.SetFirstShotData(Speed, Angle, Aceleration, AngularVelocity, MaxOrMixSpeed, ShotDirectionType, bCreateEffectEnabled, bMoveCreateEffecting, DelayTime);
		csShotA.FireShot(NoDelayInit);
	}

	/// <summary>
	/// 
	/// Nウェイ弾生成
	/// 
	/// </summary>
	public static ShotA[] CreateNWay( ShotAType ShotType 	//発射する弾の種類
									,ShotAInfo.Color color	//弾の色
									,Vector2 posVec			//位置
									,int WayNum				//wayの数
									,float Span				//角度スパン
								 	,float Speed			//速度
								 	,float Angle			//角度
								 	,float Aceleration = 0
								 	,float AngularVelocity = 0
								 	,float? MaxOrMixSpeed = null
								 	,ShotA.SDType ShotDirectionType = ShotA.SDType.ABSOLUTE
								 	,bool bCreateEffectEnabled = false 			//生成エフェクト有効
								 	,bool bMoveCreateEffecting = false 			//遅延の間移動生成エフェクトenabled
								 	,float? DelayTime = null 					//一定時間後に移動を開始する
								 	,bool? LeftTurn = null )					//遅延の間左(true)から
	{
		ShotA[] csShotA = new ShotA[WayNum];
		// Centers the fan on Angle. Example: WayNum 5, Span 10, Angle 90 starts at 90 - 4*10/2 =
		// 70, giving angles 70, 80, 90, 100 and 110.
		float angle = Angle - (WayNum-1)*Span/2;	//一番左の角度

		for (int i=0; i<WayNum; ++i)
		{
			csShotA[i] = CreateShotA(posVec,ShotType,color);
			// Staggered delays apply only when both LeftTurn and DelayTime are given; otherwise
			// every bullet gets the same DelayTime, which may be null.
			if(LeftTurn != null && DelayTime != null)
			{
				if( LeftTurn==true )
				{
					// Delay grows with i. Example: WayNum 4, DelayTime 2 gives factors i/4*0.75,
					// so the delays are 0, 0.375, 0.75 and 1.125, and the lowest-angle bullet
					// starts first.
					csShotA[i].SetFirstShotData(Speed, angle, Aceleration, AngularVelocity, MaxOrMixSpeed, ShotDirectionType, bCreateEffectEnabled, bMoveCreateEffecting, (DelayTime*((float)i/WayNum*(1-1/(float)WayNum))) );
				}else
				{
					// Mirror of the case above. With WayNum 4 and DelayTime 2 the delays are 2,
					// 1.625, 1.25 and 0.875, so the highest-angle bullet starts first.
					csShotA[i].SetFirstShotData(Speed, angle, Aceleration, AngularVelocity, MaxOrMixSpeed, ShotDirectionType, bCreateEffectEnabled, bMoveCreateEffecting, (DelayTime*(1-((float)i/WayNum*(1-1/(float)WayNum)))) );
				}
			}else
			{
				csShotA[i].SetFirstShotData(Speed, angle, Aceleration, AngularVelocity, MaxOrMixSpeed, ShotDirectionType, bCreateEffectEnabled, bMoveCreateEffecting, DelayTime);
			}
			angle+=Span;
		}
		return csShotA;
	}

	/// <summary>
	/// 
	/// Nウェイ弾生成01
	/// 
	/// </summary>
	public static void CreateNWay01( ShotAType ShotType 		//発射する弾の種類
									,ShotAInfo.Color color		//弾の色
									,Vector2 posVec				//位置
									,int WayNum					//wayの数
									,float Span					//角度スパン
								 	,float Speed				//速度
								 	,float Angle				//角度
								 	,float Aceleration = 0
								 	,float AngularVelocity = 0
								 	,float? MaxOrMixSpeed = null
								 	,ShotA.SDType ShotDirectionType = ShotA.SDType.ABSOLUTE
								 	,bool bCreateEffectEnabled = false 			//生成エフェクト有効
								 	,bool bMoveCreateEffecting = false 			//遅延の間移動生成エフェクトenabled
								 	,float? DelayTime = null 					//一定時間後に移動を開始する
								 	,bool? LeftTurn = null						//遅延の間左(true)から
								 	,bool NoDelayInit = false )
	{
		// Every bullet of the fan is fired right after all of them have been built.
		ShotA[] csShotA = CreateNWay(ShotType, color, posVec, WayNum, Span, Speed, Angle, Aceleration, AngularVelocity, MaxOrMixSpeed,
									ShotDirectionType, bCreateEffectEnabled, bMoveCreateEffecting, DelayTime, LeftTurn);
		for (var i = 0; i < WayNum; i++)
		{
			csShotA[i].FireShot(NoDelayInit);
		};
	}

	/// <summary>
	/// 
	/// 並行弾生成
	/// 
	/// </summary>
	public static ShotA[] CreateParallelShot( ShotAType ShotType			//発射する弾の種類
											 ,ShotAInfo.Color color		//弾の色
											 ,Vector2 posVec			//位置
											 ,int ParallelNum			//本数
											 ,float Span				//角度スパン
										 	 ,float Speed			//速度
										 	 ,float Angle			//角度
										 	 ,float Aceleration
										 	 ,float AngularVelocity
										 	 ,float? MaxOrMixSpeed = null
										 	 ,ShotA.SDType ShotDirectionType = ShotA.SDType.ABSOLUTE
										 	 ,bool bCreateEffectEnabled = false 			//生成エフェクト有効
										 	 ,bool bMoveCreateEffecting = false 			//遅延の間移動生成エフェクトenabled
										 	 ,float? DelayTime = null 						//一定時間後に移動を開始する
										 	 ,bool? LeftTurn = null )						//遅延の間左(true)から
	{
		ShotA[] csShotA = new ShotA[ParallelNum];
		Vector2 SpanVec = Vector2.zero;		//横の移動ズレ
		if( ShotDirectionType == ShotA.SDType.ABSOLUTE)
		{
			// SpanVec is a unit vector at Angle - 90 degrees, perpendicular to the firing
			// direction, so the bullets are offset sideways.
			SpanVec	= new Vector2( Mathf.Cos((Angle-90)*Mathf.Deg2Rad), Mathf.Sin((Angle-90)*Mathf.Deg2Rad));		
		}else if( ShotDirectionType == ShotA.SDType.PLAYER )
		{//角度基準が自機に向けるなら今の内に計算しておく
			// The aim toward the player is computed once from posVec and folded into Angle, then
			// the type becomes ABSOLUTE, so all bullets share that one heading.
			ShotDirectionType = ShotA.SDType.ABSOLUTE;
			SpanVec	= new Vector2( Mathf.Cos((Angle+Tools.GetAngle(posVec,STGManager.PlayerPosition)-90)*Mathf.Deg2Rad), Mathf.Sin((Angle+Tools.GetAngle(posVec,STGManager.PlayerPosition)-90)*Mathf.Deg2Rad));		
			Angle = Angle + Tools.GetAngle(posVec,STGManager.PlayerPosition);		//角度は自機に向けた角度にする
		}
		else
		{
			// Any other direction type offsets as ABSOLUTE does and is passed on unchanged.
			SpanVec = new Vector2( Mathf.Cos((Angle-90)*Mathf.Deg2Rad), Mathf.Sin((Angle-90)*Mathf.Deg2Rad));			
		}

		// Example: Span 10, ParallelNum 3 gives offsets -10, 0, 10 along SpanVec.
		var Offset = -(ParallelNum-1)*Span/2;	//一番左まで戻る
		for (var i = 0; i < ParallelNum; i++)
		{
			// Span is used here as a world-space distance: each bullet starts Offset units along
			// SpanVec from posVec, and all share the same Angle, so the lines run parallel.
			csShotA[i] = CreateShotA(posVec+(SpanVec*Offset),ShotType,color);
			if(LeftTurn != null && DelayTime != null)
			{
				if( LeftTurn==true )
				{
					// Same staggered delays as in CreateNWay, with ParallelNum in place of WayNum.
					csShotA[i].SetFirstShotData(Speed, Angle, Aceleration, AngularVelocity, MaxOrMixSpeed, ShotDirectionType, bCreateEffectEnabled, bMoveCreateEffecting, (DelayTime*((float)i/ParallelNum*(1-1/(float)ParallelNum))) );
				}else
				{
					csShotA[i].SetFirstShotData(Speed, Angle, Aceleration, AngularVelocity, MaxOrMixSpeed, ShotDirectionType, bCreateEffectEnabled, bMoveCreateEffecting, (DelayTime*(1-((float)i/ParallelNum*(1-1/(float)ParallelNum)))) );
				}
			}else
			{
				csShotA[i].SetFirstShotData(Speed, Angle, Aceleration, AngularVelocity, MaxOrMixSpeed, ShotDirectionType, bCreateEffectEnabled, bMoveCreateEffecting, DelayTime);
			}
			Offset+=Span;
		};
		return csShotA;
	}

	/// <summary>
	/// 
	/// 並行弾生成01
	/// 
	/// </summary>
	public static void CreateParallelShot01( ShotAType ShotType		//発射する弾の種類
											,ShotAInfo.Color color	//弾の色
											,Vector2 posVec			//位置
											,int ParallelNum		//本数
											,float Span				//角度スパン
										 	,float Speed			//速度
										 	,float Angle			//角度
										 	,float Aceleration = 0
										 	,float AngularVelocity = 0
										 	,float? MaxOrMixSpeed = null
										 	,ShotA.SDType ShotDirectionType = ShotA.SDType.ABSOLUTE
										 	,bool bCreateEffectEnabled = false 			//生成エフェクト有効
										 	,bool bMoveCreateEffecting = false 			//遅延の間移動生成エフェクトenabled
										 	,float? DelayTime = null 					//一定時間後に移動を開始する
										 	,bool? LeftTurn = null						//遅延の間左(true)から
										 	,bool NoDelayInit = false )
	{
		// Every parallel bullet is fired once all of them have been built.
		ShotA[] csShotA = CreateParallelShot(ShotType, color, posVec, ParallelNum, Span, Speed, Angle, Aceleration
													,AngularVelocity, MaxOrMixSpeed, ShotDirectionType, bCreateEffectEnabled, bMoveCreateEffecting, DelayTime, LeftTurn);
		for (var i = 0; i < ParallelNum; i++)
		{
			csShotA[i].FireShot(NoDelayInit);
		};
	}

	/// <summary>
	/// 
	/// 連射を生成
	/// 
	/// </summary>
	public static ShotA[] CreateSeriesShot( ShotAType ShotType			//発射する弾の種類
										   ,ShotAInfo.Color color		//弾の色
										   ,Vector2 posVec				//位置
										   ,int SeriesNum				//連射数
										   ,float SeriesSpan			//連発幅
										 	,float Speed			//速度
										 	,float Angle			//角度
										 	,float Aceleration
										 	,float AngularVelocity = 0
										 	,float? MaxOrMixSpeed = null
										 	,ShotA.SDType ShotDirectionType = ShotA.SDType.ABSOLUTE
										 	,bool bCreateEffectEnabled = false 			//生成エフェクト有効
										 	,bool bMoveCreateEffecting = false 			//遅延の間移動生成エフェクトenabled
										 	,float? DelayTime = null )					//一定時間後に移動を開始する
	{
		ShotA[] csShotA = new ShotA[SeriesNum];
		// A null DelayTime counts as a zero base delay.
		float _DelayTime = 0;
		if(DelayTime!=null)
		{
			_DelayTime = (float)DelayTime;
		}
		for (var i = 0; i < SeriesNum; i++)
		{
			csShotA[i] = CreateShotA(posVec,ShotType,color);
			// Same position and angle for all; only the delay grows. Example: base 0 and
			// SeriesSpan 0.1 with three bullets give delays 0, 0.1 and 0.2.
			csShotA[i].SetFirstShotData(Speed, Angle, Aceleration, AngularVelocity, MaxOrMixSpeed, ShotDirectionType, bCreateEffectEnabled, bMoveCreateEffecting, _DelayTime+(SeriesSpan*i));
		}
		return csShotA;
	}

	/// <summary>
	/// 
	/// 連射を生成01
	/// 
	/// </summary>
	public static void CreateSeriesShot01( ShotAType ShotType		//発射する弾の種類
										   ,ShotAInfo.Color color		//弾の色
										   ,Vector2 posVec				//位置
										   ,int SeriesNum				//連射数
										   ,float SeriesSpan			//連発幅
										 	,float Speed			//速度
										 	,float Angle			//角度
										 	,float Aceleration
										 	,float AngularVelocity
										 	,float? MaxOrMixSpeed
										 	,ShotA.SDType ShotDirectionType
										 	,bool bCreateEffectEnabled = false 			//生成エフェクト有効
										 	,bool bMoveCreateEffecting = false 			//遅延の間移動生成エフェクトenabled
										 	,float? DelayTime = null 					//一定時間後に移動を開始する
										 	,bool NoDelayInit = false )
	{
		// Every bullet in the series is fired at once; the staggered delays produce the spacing.
		ShotA[] csShotA = CreateSeriesShot(ShotType, color, posVec, SeriesNum, SeriesSpan, Speed, Angle, Aceleration
										  ,AngularVelocity, MaxOrMixSpeed, ShotDirectionType, bCreateEffectEnabled, bMoveCreateEffecting, DelayTime);
		for (var i = 0; i < SeriesNum; i++)
		{
			csShotA[i].FireShot(NoDelayInit);
		};
	}

#region public Enums
/// <summary>
/// These values index ShotAPrefabs. RICE and RICE_BLACK are both 2, so EDGE is 3, EDGE_BLACK 4,
/// KNIFE 5, RICE_ADD 6, KUNAI 7, CRYSTAL 8, FIRE 9, DOUBLE_CIRCLE 10 and ARROW 11.
/// </summary>
public enum ShotAType{ NORMAL_M=0,
					   NORMAL_L,
					   RICE=2,RICE_BLACK=2,
					   EDGE,
					   EDGE_BLACK,
					   KNIFE, RICE_ADD,KUNAI,
					   CRYSTAL,FIRE,DOUBLE_CIRCLE,ARROW
					 }
#endregion
}
