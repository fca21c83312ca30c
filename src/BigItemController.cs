/*
 * A large HP or MP pickup. It first moves up while slowing into a fall, then either falls steadily
 * or is pulled toward the player when within 2.4 units. Each Update measures the vector to the
 * player, moves the item, checks for pickup, and deletes the item past the left, right or bottom
 * border. Pickup only counts after the entry phase ends. It sends the player a message chosen by
 * item type.
 */
using UnityEngine;

public class BigItemController : SmartBehaviour {

	[SerializeField]
	float DeleteOverField = 0.4f;

	enum eItemType { HP, MP };
	[SerializeField]
	eItemType ItemType;

	static float slowDownTime = 0.66666f;
	static float appearMoveFirstSpeed = 5f;
	static float FallSpeed = 2.5f;

	static float NearBacuumSpeed = 8f;
	static float NearBacuumSize = 2.4f;

	[SerializeField]
	float size = 0.2f;

	Vector2 DistanceToPlayerVec;
	bool IsVacuuming;

	bool IsDeleteCalled;

	float ArriveTime;
	bool IsArriveTime;
	/// <summary>
	/// Static and never assigned in this class, so it stays 0 for every item.
	/// </summary>
	static float startSlowDownTime;

	void Awake () { }

	// Use this for initialization
	void Start () {
		IsVacuuming = false;
		IsDeleteCalled = false;
		ArriveTime = 0;
		IsArriveTime = true;
	}
	
	// Update is called once per frame
	void Update () {

		ArriveTime += GameMaster.dt;

		if(STGManager.Player){
			DistanceToPlayerVec = STGManager.Player.transform.position - transform.position;
		}

		fallExec();

		HitPlayerCheck();
		BeyondBorderCheck();
	}

	void fallExec()
	{
		if(IsArriveTime && (ArriveTime < startSlowDownTime+slowDownTime)){
			// Velocity is -2.5 + 7.5 * (1 - t / 0.66666): +5 upward at t = 0, zero near t = 0.444,
			// and -2.5 at t = 0.667.
			transform.Translate(new Vector3(0, -FallSpeed + (appearMoveFirstSpeed+FallSpeed)*(1-(ArriveTime-startSlowDownTime)/slowDownTime) )*GameMaster.dt);

			// Ends the entry phase early once the item is falling and the player is within vacuum
			// range, so the pull takes over.
			if(-FallSpeed + (appearMoveFirstSpeed+FallSpeed)*(1-(ArriveTime-startSlowDownTime)/slowDownTime) < 0 && DistanceToPlayerVec.sqrMagnitude <= NearBacuumSize*NearBacuumSize)
				IsArriveTime = false;
		}
		else{
			IsArriveTime = false;

			if(STGManager.Player){
				//自機から一定範囲で磁石機能
				if(DistanceToPlayerVec.sqrMagnitude <= NearBacuumSize*NearBacuumSize)
					transform.Translate((Vector3)(DistanceToPlayerVec.normalized * NearBacuumSpeed)*GameMaster.dt);
				else
					fall();
			}
			else {
				fall();
			}
		}
	}

	void fall()
	{
		transform.Translate(new Vector3(0, -FallSpeed)*GameMaster.dt);
	}

	void BeyondBorderCheck()
	{
		if(transform.position.x > STGManager.rightField + DeleteOverField)
			this.Delete();
		else if(transform.position.x < STGManager.leftField - DeleteOverField)
			this.Delete();
		else if(transform.position.y < STGManager.bottomField - DeleteOverField)
			this.Delete();
	}

	void HitPlayerCheck()
	{
		// Compares squared distances: a size of 0.2 gives a threshold of 0.04.
		if(STGManager.Player && !IsArriveTime && DistanceToPlayerVec.sqrMagnitude <= size*size){
			switch(ItemType){
			case eItemType.HP:
				STGManager.Player.SendMessage("getBigHPItem");
				break;
			case eItemType.MP:
				STGManager.Player.SendMessage("AddMPf", 1f);
				break;
			}
			this.Delete();
		}
	}


	/****************削除***************/

	public void Delete()
	{
		// Pickup and the border check can both call Delete in the same frame; this flag makes the
		// object destroy only once.
		if(!IsDeleteCalled){
			IsDeleteCalled = true;
			SmartDestroy(this.gameObject);
		}
	}
}
