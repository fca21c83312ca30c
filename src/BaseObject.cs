/*
 * Common base for game objects that caches the SSV collider in Awake and requires subclasses to
 * define damage handling.
 */
using UnityEngine;

public abstract class BaseObject : SmartBehaviour {

	protected My_SSV_Collider
		SSV;

	protected BaseObject() { }

	protected virtual void Awake() {

		SSV = GetComponent<My_SSV_Collider>();
	}

	//コリジョン検出処理
	protected virtual void On_My_SSV_Collision_Enter(SSV_Collide_Information ColInfo) { }

	//ダメージ処理
	public abstract void ApplyDamage(int Damage, STGManager.eEDamageType DamageType);

	public virtual void Delete() {
	}
}
