/*
 * Boomerang projectiles fly out along Direction to Range and back over MoveTime, spinning, while
 * their anchor chases the player who fired them. Hits go through an ID list shared with the other
 * boomerangs of the same volley, so each enemy takes damage once per volley. BoomerangManager sets
 * MoveCurve, Direction, Manager and Parent, then calls Begin.
 */
using UnityEngine;

public class BoomerangController : MonoBehaviour {
	private GameObject m_Parent;
	private Vector2 PlayerPosition;
	
	public int AtkPower=5000;
	
	private BoomerangManager.BoomerangParent manager;

	private Vector2 m_Direction;
	
	private Vector2 LocalPosition;
	
	private Vector2 FollowPosition;
	private float FollowPower;
	
	[HideInInspector]
	public AnimationCurve MoveCurve;
	private float LivingTime;
	public float MoveTime;
	
	public float Range;
	[SerializeField]
	private SpriteRenderer AddSRer;
	[SerializeField]
	private SpriteRenderer SRer;
	
	private My_SSV_Collider SSV;
	
	public GameObject Parent{
			// Setting the owner also snaps the follow anchor to the owner's current position, so
			// the first frame starts there.
			set{
					m_Parent=value;
					FollowPosition=value.transform.position;
			}
	}
	
	public BoomerangManager.BoomerangParent Manager{
			set{
					manager=value;
			}
	}

	public Vector2 Direction{
			set{
					
					// Normalized here so Range alone sets how far out the boomerang goes.
					m_Direction=value.normalized;
			}
	}
	
	void Awake()
	{
			SSV=GetComponent<My_SSV_Collider>();
	}
	
	public void Begin()
	{
			// Begin resets LocalPosition and LivingTime; it is called after the setters on every
			// new boomerang.
			transform.parent=STGManager.PlayerBulletParent.transform;
			LocalPosition=Vector2.zero;
			LivingTime=0.0f;
	}
	
	// Update is called once per frame
	void Update () {
			if(m_Parent){
					PlayerPosition=m_Parent.transform.position;
			}
			
			LocalMove();
			
			// Follow strength grows as the boomerang nears the player: offset 10 gives
			// (10/10)^0.4*5 = 5, offset 1 gives about 12.6. The sqrMagnitude guard keeps the
			// division away from zero.
			if(m_Parent && LocalPosition.sqrMagnitude>0.00001f){
					FollowPower=Mathf.Pow(10.0f/LocalPosition.magnitude,0.4f)*5.0f;
					FollowPosition+=(PlayerPosition-FollowPosition)*GameMaster.dt*FollowPower;
			}else{
					// With no owner, or at zero offset, the anchor sits on the last known player
					// position.
					FollowPosition=PlayerPosition;
			}
			
			transform.position=FollowPosition+LocalPosition;
			// Spins 2000 degrees per second about the view axis.
			transform.Rotate(Vector3.forward*GameMaster.dt*2000.0f);
			
			if(LivingTime>MoveTime){//存在時間が過ぎたら
					// Collider and renderers are switched off first because Destroy only takes
					// effect at the end of the frame.
					SSV.CollideEnabled=false;
					SRer.enabled=false;
					AddSRer.enabled=false;
					Destroy(gameObject);
			}
	}
	
	private void LocalMove()
	{
			LivingTime+=GameMaster.dt;
			// The curve value times PI feeds a sine, so curve output 0 or 1 gives zero offset and
			// 0.5 gives the full Range.
			LocalPosition=m_Direction*Mathf.Sin(MoveCurve.Evaluate(LivingTime/MoveTime)*Mathf.PI)*Range;
	}
	
	//空中の敵に触れると
	private void On_My_SSV_Collision_Enter(SSV_Collide_Information ColInfo)
	{
			bool HitFlag=true;
			
			//被リストの中に触れた相手が入っているか調べる
			foreach(int ID in manager.AlreadyHitList){
					if(ID==ColInfo.SSV_Collider.gameObject.GetInstanceID()){
							HitFlag=false;
					}
			}
			
			if(HitFlag){
					
					AudioManager.PlaySound("ChargeHit1");
					ColInfo.SSV_Collider.gameObject.GetComponent<BaseObject>().ApplyDamage(AtkPower,STGManager.eEDamageType.SHOT1_CHARGE);
					// Recording the ID after the damage blocks any further hit on this enemy from
					// the same volley.
					manager.AlreadyHitList.Add(ColInfo.SSV_Collider.gameObject.GetInstanceID());
					
			}
	}
	
	/// <summary>
	/// Draws the follow anchor in the editor to show how it lags behind the player.
	/// </summary>
	void OnDrawGizmos()
	{
			Gizmos.color=Color.red;
			Gizmos.DrawWireSphere(FollowPosition,0.5f);
	}
}
