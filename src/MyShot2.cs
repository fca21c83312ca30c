/*
 * Piercing shot: each time hits are resolved it damages every enemy it has touched, once per
 * enemy, and stays alive until it leaves the field.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyShot2 : BasePlayerShot {
		public int AtkPower=1000;
		
		/// <summary>
		/// Instance IDs of enemies already damaged by this shot; they persist for its whole life.
		/// </summary>
		protected List<int> HitObjectInstansIDList=new List<int>();
		
		protected override void HitEnemy(ColliderInfo BottomEnemyColInfo)
		{
				//当たったオブジェクト全員にダメージ
				foreach(ColliderInfo ColInfo in HitEnemyColliderList){
						//とりあえずそこに攻撃判定を設置
						if(ColInfo.gameObject){
								bool Flag=false;
								
								//既に過去に当たっていたら
								foreach(int ID in HitObjectInstansIDList){
										if(ID==ColInfo.gameObject.GetInstanceID()){
												Flag=true;
										}
								}
								//次へ
								if(Flag){
										continue;
								}
								
								
								AudioManager.PlaySound("ChargeHit2");
								HitObjectInstansIDList.Add(ColInfo.gameObject.GetInstanceID());
								ColInfo.gameObject.GetComponent<BaseObject>().ApplyDamage(AtkPower,STGManager.eEDamageType.SHOT1_CHARGE);
						}
				}
		}
}
