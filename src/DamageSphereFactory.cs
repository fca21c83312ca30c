/*
 * Creates damage sphere objects from a prefab at a position, giving each its collider shapes,
 * damage and damage type. Every sphere registered through AddDamageSphere is destroyed on this
 * factory's next Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageSphereFactory : MonoBehaviour {

#region StaticVariables
private static DamageSphereFactory Ins;

public static GameObject DamageSphereParent;
#endregion

#region inspectors
[SerializeField]
private GameObject	DamageSpherePrefab;
#endregion

#region member variable
private List<DamageSphereController> DamageSphereList;
#endregion

	void Awake ()
	{
		Ins = this;
		DamageSphereParent = new GameObject ("DamageSphereParent");
		DamageSphereList = new List<DamageSphereController>();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		int i = 0;
		// The index stays at 0, so each pass destroys and removes the first entry until the list
		// is empty.
		while( i<DamageSphereList.Count )
		{
			Destroy(DamageSphereList[i].gameObject);
			DamageSphereList.RemoveAt(i);
		}
		DamageSphereList.Clear();
	}

	public static void AddDamageSphere(DamageSphereController DBC)
	{
		if(Ins)
		{
			Ins.DamageSphereList.Add(DBC);
		}
	}

	public static void CreateDamageSphere( Vector2 Position, My_SSV_Collider.Info[] SSV_InfoAry, int Damage, STGManager.eEDamageType eDamageType )
	{
		GameObject NewDS = Instantiate(Ins.DamageSpherePrefab, Position, Quaternion.identity ) as GameObject;
		DamageSphereController DS = NewDS.GetComponent<DamageSphereController>();
		DS.SSV.SSV_Informations = SSV_InfoAry;
		DS.Damage = Damage;
		DS.eDamageType	= eDamageType;
	}
}
