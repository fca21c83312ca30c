/*
 * Standard player shot: on its chosen hit it plays a sound, spawns an impact effect and a small
 * damage sphere at the contact point, grants MP to the player, and removes itself.
 */
using UnityEngine;

public class MyShot1 : BasePlayerShot {
		public GameObject HitImpact;
		
		public int AtkPower=1000;

		public float ChergeMP=0.01f;//チャージ増加量
		
		protected override void HitEnemy(ColliderInfo FirstHitEnemyColInfo)
		{
				AudioManager.PlaySound("Shoot1Hit");
				
				// The effect is placed at the contact point from ColliderInfo and parented under
				// the shared particle root.
				GameObject Impact=Instantiate(HitImpact,FirstHitEnemyColInfo.HitPosition,Quaternion.identity) as GameObject;
				Impact.transform.parent=STGManager.ParticleParent.transform;
				Impact.transform.Rotate(transform.InverseTransformDirection(Vector3.right)*-110.0f);
				Impact.transform.Rotate(Vector3.forward*Random.value*360.0f);
				
				
				Vector2 Center=FirstHitEnemyColInfo.HitPosition;
				// Damage goes through a separate sphere of radius 0.2 at the hit point, not
				// directly to the chosen enemy.
				My_SSV_Collider.Info[] Infos=new My_SSV_Collider.Info[1];
				Infos[0]=new My_SSV_Collider.Info();
				Infos[0].Center=Vector2.zero;
				Infos[0].Radius=0.2f;
				DamageSphereFactory.CreateDamageSphere(Center,Infos,AtkPower,STGManager.eEDamageType.SHOT1);
				
				//ヒット時の分だけMPを上昇
				if(STGManager.Player){
						// MP gain scales with the enemy's rate, e.g. ChergeMP 0.01 and a rate of 2
						// send 0.02.
						STGManager.Player.SendMessage("AddMPf",ChergeMP*FirstHitEnemyColInfo.gameObject.GetComponent<BaseEnemy>().GetRate_MPGet());
				}
				
				// Collision is switched off at once so no further hits arrive before the deferred
				// Destroy.
				SSV.CollideEnabled=false;
				Destroy(gameObject);
		}

}
