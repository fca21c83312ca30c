/*
 * Player bullets move in a straight line at speed along angle each frame and are destroyed once
 * they pass the play field edges plus a margin. Each collision event from My_SSV_Collider becomes
 * a ColliderInfo record with rebuilt positions and a contact point; it is queued in
 * HitEnemyColliderList and flagged by AlreadyHit. On the next Update after such an event, HitCheck
 * picks one queued record and hands it to the virtual HitEnemy, which subclasses override to deal
 * damage. The base HitEnemy only destroys the bullet.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasePlayerShot : MonoBehaviour {
	
		/// <summary>
		/// World-space snapshot of one collision. HitPosition is the estimated contact point that
		/// subclasses use to place effects and damage.
		/// </summary>
		protected class ColliderInfo
		{
				public GameObject gameObject;
				public Vector2 OpponentPosition;
				public Vector2 MyPosition;
				public Vector2 HitPosition;
				public SSV_Collide_Information SSV_Col_Info;
		}
		
		protected My_SSV_Collider SSV;

		public float speed;	// 弾の移動速度(m /s)
		public float angle;	// 弾の進行方向(度)
		
		protected bool AlreadyHit;
		
		protected Vector2 StartPosition;
		protected Vector2 OneBeforePosition;
		
		/// <summary>
		/// Margin past each field edge before the bullet is destroyed, e.g. with rightField 5 and
		/// the default 0.4 it is removed once x exceeds 5.4.
		/// </summary>
		public float DeleteOverField=0.4f;
		
		/// <summary>
		/// Every collision event appends here, and both HitCheck and HitEnemy overrides read it.
		/// The shown code never removes entries, so it holds every hit over the bullet's life.
		/// </summary>
		protected List<ColliderInfo> HitEnemyColliderList=new List<ColliderInfo>();
		
	
		protected virtual void Awake()
		{
				transform.parent=STGManager.PlayerBulletParent.transform;
				// Records the spawn point; PlayerShot1 measures its range from this.
				StartPosition=transform.position;
				SSV=GetComponent<My_SSV_Collider>();
		}
		

		protected virtual void Update()
		{
				// Pending hits are resolved before the move, so the chosen hit matches where the
				// collision was reported rather than the next position.
				if(AlreadyHit){
						HitCheck();
				}
				Move();
		}
		
		//移動
		private void Move()
		{
				// Subtracting 90 turns the sprite's up axis onto the travel direction: angle 90
				// gives no rotation and motion along +y.
				transform.rotation=Quaternion.Euler(0.0f, 0.0f, angle - 90.0f);
				Vector3 pos=transform.position;
				
				// Velocity is split into components, e.g. speed 50, angle 90 and dt 0.02 give a
				// step of (0, 1).
				pos.x+=speed*Mathf.Cos(angle*Mathf.Deg2Rad)*GameMaster.dt;
				pos.y+=speed*Mathf.Sin(angle*Mathf.Deg2Rad)*GameMaster.dt;
			
				transform.position=pos;
				
				// Only one edge check needs to pass; each branch destroys the bullet, and Unity
				// removes it at the end of the frame.
				if(transform.position.x>STGManager.rightField+DeleteOverField){//右に出たら
						Destroy(gameObject);
				}else if(transform.position.x<STGManager.leftField-DeleteOverField){//左に出たら
						Destroy(gameObject);
				}else if(transform.position.y>STGManager.topField+DeleteOverField){//上に出たら
						Destroy(gameObject);
				}else if(transform.position.y<STGManager.bottomField-DeleteOverField){//下に出たら
						Destroy(gameObject);
				}
		}
		
		//重なっているオブジェクトのBottom判定
		private void HitCheck()
		{
				// Hits without a hit time (overlapping at the start, as CollisionManager reports them)
				// win over timed ones, and among timed hits the earliest wins; among untimed hits the
				// one with the deepest overlap wins.
				float? MaxRate=null;
				ColliderInfo BottomEnemyColInfo=null;
				
				//衝突した相手から最も押し戻される相手を調べる
				foreach(ColliderInfo ColInfo in HitEnemyColliderList){
						//衝突イベントから重なりを復元
						float DefRadius=ColInfo.SSV_Col_Info.HitSSVinfo.Radius+SSV.SSV_Informations[0].Radius;
						Vector2 DefPosition=ColInfo.OpponentPosition+ColInfo.SSV_Col_Info.HitSSVinfo.Center-(ColInfo.MyPosition+SSV.SSV_Informations[0].Center);
						// Combined radius minus the length of the offset between the stored
						// positions, so a positive value means overlap and a larger value means
						// deeper overlap, e.g. radii 0.3 and 0.2 with offset length 0.4 give 0.1.
						float DefRate=DefRadius-DefPosition.magnitude;
						
						// The first record is always taken; later ones replace it only under the
						// ordering rules above.
						if(BottomEnemyColInfo!=null){
								if(ColInfo.SSV_Col_Info.HitTime!=null){
										
										if(BottomEnemyColInfo.SSV_Col_Info.HitTime!=null && BottomEnemyColInfo.SSV_Col_Info.HitTime>ColInfo.SSV_Col_Info.HitTime){
												BottomEnemyColInfo=ColInfo;
										}
								}else if(BottomEnemyColInfo.SSV_Col_Info.HitTime!=null){
										BottomEnemyColInfo=ColInfo;
								}else if(MaxRate==null || MaxRate<DefRate){
										BottomEnemyColInfo=ColInfo;
										MaxRate=DefRate;
								}
						}else{
								BottomEnemyColInfo=ColInfo;
								MaxRate=DefRate;
						}
				}
				
				// AlreadyHit is only set together with an Add, so at least one record exists and
				// BottomEnemyColInfo is not null here.
				HitEnemy(BottomEnemyColInfo);
				AlreadyHit=false;
		}
		
		protected virtual void HitEnemy(ColliderInfo BottomEnemyColInfo)
		{
				//基底では適当に消去
				Destroy(gameObject);
		}
		
		//このオブジェクトが接触したら
		protected virtual void On_My_SSV_Collision_Enter(SSV_Collide_Information ColInfo)
		{
				ColliderInfo NewColliderInfo=new ColliderInfo();
				NewColliderInfo.gameObject=ColInfo.SSV_Collider.gameObject;
				NewColliderInfo.SSV_Col_Info=ColInfo;
				
				// HitTime is nullable; when set, both positions are interpolated between uPosVec
				// and PosVec by that fraction.
				if(ColInfo.HitTime!=null){
						NewColliderInfo.OpponentPosition=ColInfo.SSV_Collider.uPosVec+ColInfo.HitSSVinfo.Center+(ColInfo.SSV_Collider.PosVec-ColInfo.SSV_Collider.uPosVec)*ColInfo.HitTime.Value;
						NewColliderInfo.MyPosition=SSV.uPosVec+SSV.SSV_Informations[0].Center+(SSV.PosVec-SSV.uPosVec)*ColInfo.HitTime.Value;
						// Contact point on this shot's circle edge, facing the opponent: my centre
						// plus my radius along the direction to the opponent.
						NewColliderInfo.HitPosition=NewColliderInfo.MyPosition+(NewColliderInfo.OpponentPosition-NewColliderInfo.MyPosition).normalized*SSV.SSV_Informations[0].Radius;
				}else{
						NewColliderInfo.OpponentPosition=ColInfo.SSV_Collider.uPosVec+ColInfo.HitSSVinfo.Center;
						NewColliderInfo.MyPosition=SSV.uPosVec+SSV.SSV_Informations[0].Center;
						float PosMag=(NewColliderInfo.OpponentPosition-NewColliderInfo.MyPosition).magnitude;
						
						// If my centre lies outside the opponent's circle, the contact point is on
						// the opponent's edge facing me, e.g. opponent at (0,0) with radius 1 and
						// me at (2,0) gives (1,0); otherwise my centre is used.
						if(ColInfo.HitSSVinfo.Radius < PosMag){
								NewColliderInfo.HitPosition=NewColliderInfo.OpponentPosition+(NewColliderInfo.MyPosition-NewColliderInfo.OpponentPosition).normalized*ColInfo.HitSSVinfo.Radius;
						}else{
								NewColliderInfo.HitPosition=NewColliderInfo.MyPosition;
						}
				}
		
				HitEnemyColliderList.Add(NewColliderInfo);
				// Tells the next Update to run HitCheck over the whole list.
				AlreadyHit=true;
		}
}
