/*
 * Short-range shot that fades as it flies and disappears at Range from its start, dealing the same
 * hit treatment as the standard shot with its own sound.
 */
using UnityEngine;

public class PlayerShot1 : BasePlayerShot {
		public GameObject HitImpact;
		
		private SpriteRenderer SRer;
		
		private bool DeadFlag;
		
		public int AtkPower=1000;
		
		public float ChergeMP=0.01f;//チャージ増加量
		
		public float Range=5.0f;
		
		protected override void Awake()
		{
				base.Awake();
				SRer=GetComponent<SpriteRenderer>();
		}

		// Use this for initialization
		protected void Start ()
		{
			// Re-records the start point once the object is fully set up; the fade and range
			// checks measure from here.
			StartPosition=this.transform.position;
		}
		
		// Update is called once per frame
		protected override void Update()
		{
				base.Update();
				// DeadFlag is set a frame earlier, so the clamped end position is shown for one
				// frame before removal.
				if(DeadFlag){
						
						gameObject.SetActive(false);
						Destroy(gameObject);
				}
				
				// Once Range is reached, the shot is pinned exactly at Range along its angle so it
				// never draws past the limit.
				if((new Vector2(transform.position.x,transform.position.y)-StartPosition).magnitude>=Range){
						transform.position=StartPosition+new Vector2(Mathf.Cos(angle*Mathf.Deg2Rad),Mathf.Sin(angle*Mathf.Deg2Rad))*Range;
						DeadFlag=true;
				}
				
				Color color=SRer.color;
				// Alpha runs from 2.2 at the start to 0.2 at Range, e.g. Range 5 and distance 4
				// give 0.2+2*1/5 = 0.6, so visible fading happens in the last part of the flight.
				color.a=0.2f+2.0f*(Range-(new Vector2(transform.position.x,transform.position.y)-StartPosition).magnitude)/Range;
				SRer.color=color;
		}
		
		protected override void HitEnemy(ColliderInfo FirstHitEnemyColInfo)
		{
				AudioManager.PlaySound("Shoot2Hit");
				
				GameObject Impact=Instantiate(HitImpact,FirstHitEnemyColInfo.HitPosition,Quaternion.identity) as GameObject;
				Impact.transform.parent=STGManager.ParticleParent.transform;
				Impact.transform.Rotate(transform.InverseTransformDirection(Vector3.right)*-110.0f);
				Impact.transform.Rotate(Vector3.forward*Random.value*360.0f);
				
				
				Vector2 Center=FirstHitEnemyColInfo.HitPosition;
				My_SSV_Collider.Info[] Infos=new My_SSV_Collider.Info[1];
				Infos[0]=new My_SSV_Collider.Info();
				Infos[0].Center=Vector2.zero;
				Infos[0].Radius=0.2f;
				DamageSphereFactory.CreateDamageSphere(Center,Infos,AtkPower,STGManager.eEDamageType.SHOT1);
				
				//ヒット時の分だけチャージを上昇
				if(STGManager.Player){
						STGManager.Player.SendMessage("AddMPf",ChergeMP*FirstHitEnemyColInfo.gameObject.GetComponent<BaseEnemy>().GetRate_MPGet());
				}
				
				SSV.CollideEnabled=false;
				Destroy(gameObject);
		}
		
}
