/*
 * Moves one pooled pickup. After Restart it rises and slows into a fall; it then drifts toward a
 * nearby player, or flies straight at the player while IsVacuuming is set. Touching the player
 * applies the item's effect and Delete deactivates it, as does leaving the left, right or bottom
 * edge of the field.
 */
using UnityEngine;

public class ItemController : MonoBehaviour {
	public eItemType ItemType;

	[SerializeField] private float size = 0.2f;
	[SerializeField] private float DeleteOverField = 0.4f;
	/// <summary>
	/// Guards Delete, so a second call before the next Restart does nothing.
	/// </summary>
	private bool IsDeleteCalled = false;

	[HideInInspector]
	public bool IsVacuuming = false;
	private float ResetTime;
	private float ArriveTime;
	/// <summary>
	/// True during the opening rise-and-slow phase, when the item cannot be collected.
	/// </summary>
	private bool IsArriveTime;

	public enum eItemType {
		Point,
		Health,
		Magic,
	}

	[HideInInspector]
	public float Leverage = 1;//倍率

	private static float slowDownTime = 40f/60f;
	private static float startSlowDownTime = 0f; //仕様変更多発につき。晒す
	private static float appearMoveFirstSpeed = 5;
	private static float BacuumSpeed = 14;
	private static float FallSpeed = 2.5f;
	private static float NearBacuumSpeed = 8;
	private static float NearBacuumSize = 2.4f;

	private Vector3 DefaultScale;//倍率の初期値
	private Vector2 DistanceToPlayerVec;
	

	//=========================================
	// フレームワーク
	//=========================================

		//起動時初期化
	void Awake()
	{
		DefaultScale = this.transform.localScale;
	}

	void Start () {
	
	}
	
		//再使用時初期化
	public void Restart(){
		// Must run on each reuse. It clears the vacuum and delete flags, restarts the arrival
		// clock from GameMaster.NowFrameTime and undoes any Leverage scaling.
		IsVacuuming = false;
		IsDeleteCalled = false;
		ResetTime = GameMaster.NowFrameTime;
		Leverage = 1;
		transform.localScale = DefaultScale;
		IsArriveTime = true;
	}

	void Update () {

		ArriveTime = GameMaster.NowFrameTime - ResetTime;

		//プレイヤが存在しなければ、引き寄せ用処理を行わない
		if (STGManager.Player) {
			DistanceToPlayerVec = STGManager.Player.transform.position - transform.position;
		}
		
		moveExec();

		HitPlayerCheck();
		BeyondBorderCheck();
	}



	/*倍率更新*/
	public void UpdateLeverage(float distance){
		// Leverage is 6 − distance and only grows. Distance 2 gives 4 and scales the item to four
		// times DefaultScale; a later, farther call leaves it unchanged.
		if (distance < 5f) {
			float leverage = 6 - distance;
			if (leverage > Leverage) {
				Leverage = leverage;
				transform.localScale = DefaultScale * Leverage;
			}
		}
	}



	/*移動計算*/
	private void moveExec(){

		//アイテム吸収
		if (IsVacuuming) {
			if (STGManager.Player) {
				Vector2 normal = DistanceToPlayerVec;
				// Within one frame's step of the player, the item snaps onto the player instead of
				// stepping past it.
				if (normal.sqrMagnitude <= BacuumSpeed * BacuumSpeed * GameMaster.dt * GameMaster.dt) {
					transform.position = STGManager.Player.transform.position;
				} else {
					normal = normal.normalized;
					transform.Translate(normal * BacuumSpeed * GameMaster.dt);
				}
			} else {
				IsVacuuming = false;
			}

		} else {
			fallExec();
		}
	}
	private void fallExec(){
		if (IsArriveTime && ArriveTime < startSlowDownTime + slowDownTime) {

			// Vertical speed runs linearly from +5 at ArriveTime 0 to −2.5 at 40/60 s. It crosses
			// zero at about 0.44 s, where 7.5 × (1 − t/0.667) = 2.5.
			transform.Translate(new Vector3(0, ( -FallSpeed + (appearMoveFirstSpeed + FallSpeed) * (1f - (ArriveTime - startSlowDownTime) / slowDownTime) ) * GameMaster.dt));
			// Once the item is falling and inside the 2.4 pull radius, the phase ends early so the
			// pull and collection can start.
			if (-FallSpeed + (appearMoveFirstSpeed + FallSpeed) * (1f - (ArriveTime - startSlowDownTime) / slowDownTime) < 0f && DistanceToPlayerVec.sqrMagnitude <= NearBacuumSize * NearBacuumSize) {
				IsArriveTime = false;
			}

		} else {
			IsArriveTime = false;

			if (STGManager.Player) {
				if (DistanceToPlayerVec.sqrMagnitude <= NearBacuumSize * NearBacuumSize) {
					transform.Translate(DistanceToPlayerVec.normalized * NearBacuumSpeed * GameMaster.dt);
				} else {
					fall();
				}
			}else{
				fall();
			}
		}
	}
	private void fall(){
		transform.Translate(new Vector3(0, -FallSpeed * GameMaster.dt));
	}



	/*画面外かどうかのチェック*/
	private void BeyondBorderCheck(){
		if (transform.position.x > STGManager.rightField + DeleteOverField) {
			Delete();
		} else if (transform.position.x < STGManager.leftField - DeleteOverField) {
			Delete();
		} else if (transform.position.y < STGManager.bottomField - DeleteOverField) {
			Delete();
		}
	}



	/*プレイヤとの当たり判定*/
	private void HitPlayerCheck(){
		// Only Health has an effect here; every other type is still removed on contact.
		if (STGManager.Player && !IsArriveTime && DistanceToPlayerVec.sqrMagnitude <= size * size) {
			switch(ItemType){
			
			case eItemType.Health:
				AudioManager.PlaySound("HPItemGet");
				STGManager.Player.SendMessage( "AddHP", 1 );
				break;

			}
			Delete();
		}
	}



	/*削除*/
	public void Delete(){
		if (!IsDeleteCalled) {
			IsDeleteCalled = true;
			
			gameObject.SetActive(false);
		}
	}
}
