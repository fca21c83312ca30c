/*
 * Registers each damage sphere with DamageSphereFactory on Awake, parenting it under the factory's
 * shared object. Whatever BaseObject its collider hits receives the fixed Damage of the configured
 * type.
 */
using UnityEngine;

public class DamageSphereController : MonoBehaviour {
    [HideInInspector]
    public My_SSV_Collider SSV;

    public int Damage;

    public STGManager.eEDamageType eDamageType;

    private void Awake()
    {
        SSV = GetComponent<My_SSV_Collider>();
        transform.parent = DamageSphereFactory.DamageSphereParent.transform;
        DamageSphereFactory.AddDamageSphere(this);
    }

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void On_My_SSV_Collision_Enter(SSV_Collide_Information ColInfo)
	{
        ColInfo.SSV_Collider.gameObject.GetComponent<BaseObject>().ApplyDamage(Damage, eDamageType);
	}
}
