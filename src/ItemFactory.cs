/*
 * Pools ordinary item pickups and instantiates the two big pickups directly. MakeItemPool fills a
 * list with 500 inactive copies of the default item, one per frame. CreateItem takes the next
 * inactive entry in round-robin order and activates it, or appends a new entry when all are
 * active, then moves the item, sets its type and restarts it. SetPointItemLeverage pushes a value
 * to every active pooled item. Awake must run first, since it sets the instance, the parent object
 * and the static prefab that the other methods read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemFactory : MonoBehaviour {

#region StaticVariables
private static ItemFactory Ins = null;
#endregion

#region external enum
public enum eBigItemType{ HP, BG}
#endregion

#region inspectors
[SerializeField]
private static GameObject	DefaultItem;

[SerializeField]
private GameObject	DefaultItemPrefab;
#endregion

#region external prefab
[SerializeField]
private GameObject	BigHP_ItemPrefab;
[SerializeField]
private GameObject	BigBG_ItemPrefab;
#endregion

#region member variable
private List<CItemInfo> ItenInfoPoolList = new List<CItemInfo>(); //アイテム情報のプールリスト
private static GameObject	ItemParent;

private int LayerOrder;
private int cacheIndex;
#endregion

#region sub Class
private class CItemInfo
{
	public GameObject		Obj;
	public ItemController	ICon;
}
#endregion

	void Awake ()
	{
		Ins = this;

		ItemParent = new GameObject ("ItemParent");
		// SetNewItemInfo instantiates from this static copy of the inspector prefab.
		DefaultItem = DefaultItemPrefab;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 
	/// アイテムのcosトレードampの設定
	/// 
	/// </summary>
	public static void SetPointItemLeverage(float val)
	{
		if(Ins)
		{
			// Inactive pooled items are skipped; only items currently in play receive the value.
			foreach(var item in Ins.ItenInfoPoolList)
			{
				if(item.Obj.activeInHierarchy)
				{
					item.ICon.UpdateLeverage(val);
				}
			}
		}
	}


	/// <summary>
	/// 
	/// プールの作成
	/// 
	/// </summary>
	public static IEnumerator MakeItemPool()
	{
		if(Ins)
		{
			// Must be started as a coroutine; it builds 500 items, one per frame, and does nothing
			// without a factory instance.
			for(int i=0; i<500; i++)
			{
				CItemInfo AddItemInfo = new CItemInfo();
				Ins.SetNewItemInfo(ref AddItemInfo);
				Ins.ItenInfoPoolList.Add(AddItemInfo);
				yield return 0;
			}
		}
	}


	/// <summary>
	/// 
	/// 新しいアイテム情報の作成
	/// 
	/// </summary>
	void SetNewItemInfo( ref CItemInfo AddItemInfo )
	{
		GameObject newItem = Instantiate(DefaultItem, Vector3.zero, Quaternion.identity) as GameObject;
		AddItemInfo.Obj = newItem;
		AddItemInfo.Obj.transform.parent = ItemParent.transform;
		AddItemInfo.ICon = newItem.GetComponent<ItemController>();
		AddItemInfo.Obj.SetActive(false);
		LayerOrder++;
	}

	/// <summary>
	/// 
	/// プールからアイテム情報を撮ってくる
	/// 
	/// </summary>
	/// <returns>The item frame from pool.</returns>
	CItemInfo GetItemFrameFromPool()
	{
		// Same round-robin search as the other pools: a free item is one whose GameObject is
		// inactive, and it is activated as it is claimed. The list must not be empty, since its
		// count is the modulo divisor.
		cacheIndex = (cacheIndex +1)%ItenInfoPoolList.Count;
		for(int i=0; i<ItenInfoPoolList.Count; ++i )
		{
			if( ItenInfoPoolList[cacheIndex].Obj.activeInHierarchy == false)
			{
				ItenInfoPoolList[cacheIndex].Obj.SetActive(true);

				return ItenInfoPoolList[cacheIndex];
			}
			cacheIndex = (cacheIndex +1)%ItenInfoPoolList.Count;
		}

		//アイテム情報 Poolの拡張
		CItemInfo AddItemInfo = new CItemInfo();
		SetNewItemInfo(ref AddItemInfo);
		AddItemInfo.Obj.SetActive(true);
		ItenInfoPoolList.Add(AddItemInfo);
		print ("Item Pool Extend "+ItenInfoPoolList.Count);

		return AddItemInfo;
	}



	/// <summary>
	/// 	
	/// ItemController
	/// 
	/// </summary>
	public static ItemController CreateItem ( Vector2 Position, ItemController.eItemType Itype)
	{
		if(Ins)
		{
			CItemInfo ItemInfo = Ins.GetItemFrameFromPool();
			//位置移動のみ
			ItemInfo.Obj.transform.position = Position;
			//情報入力
			ItemInfo.ICon.ItemType = Itype;
			// Restart runs after the type has been assigned.
			ItemInfo.ICon.Restart();
			return ItemInfo.ICon;
		}
		return null;
	}

	/// <summary>
	/// 
	/// 特殊アイテム（体力回復、ボム回復）の作成
	/// 
	/// </summary>
	public static void CreateBigItem ( Vector2 Position, eBigItemType IT )
	{
		if(Ins)
		{
			// Big items bypass the pool and are instantiated fresh each time; any value other than
			// HP or BG creates nothing.
			switch (IT) 
			{
			case eBigItemType.HP:
				Instantiate(Ins.BigHP_ItemPrefab, Position, Quaternion.identity );
				break;
			case eBigItemType.BG:
				Instantiate(Ins.BigBG_ItemPrefab, Position, Quaternion.identity );
				break;
			}

		}
	}
}
