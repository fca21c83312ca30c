/*
 * Spawns a set number of bullets or health items at random points around itself on a repeating
 * timer, then deactivates itself.
 */
using UnityEngine;

public class CounterGenerator : MonoBehaviour {

	public float XSize;
	public float YSize;
	public int GenerateCount;
	public float GenerateSpan;

	public bool ItemEnable = true;
	public bool BulletEnable = true;

	int GeneratedShotNum = 0;
	Vector2 DistanceToPlayerVec;

	public void Restart(){
		GeneratedShotNum = 0;

		// Cancelling first keeps a second Restart from stacking another timer.
		CancelInvoke("INVUpdate");
		InvokeRepeating("INVUpdate", 1f/60f, GenerateSpan);
	}
	
	private void Stop(){
		CancelInvoke("INVUpdate");
		gameObject.SetActive(false);
	}
	
	private void INVUpdate(){
		Vector3 pos = transform.position;
		pos += new Vector3(Random.Range(-XSize, XSize), Random.Range(-YSize, YSize));

		if (STGManager.Player) {
			DistanceToPlayerVec = STGManager.Player.transform.position - pos;
		}
		

		// Far points tend to get bullets and near ones items. At distance 5, 5 − 2 = 3 beats a
		// roll in [0, 6) half the time; at 8 or more it always fires, and at 2 or less it never
		// does.
		if (DistanceToPlayerVec.magnitude > 2 && DistanceToPlayerVec.magnitude - 2 > Random.Range(0f, 6f)) {
			if (BulletEnable) {
				ShotA shot = BulletFactory.CreateShotA( pos, BulletFactory.ShotAType.RICE_BLACK, ShotAInfo.Color.RED );
				shot.SetFirstShotData( 5f, 0f, 0f, 0f, null, ShotA.SDType.PLAYER, true, false, null );
				shot.FireShot( false );
			}
		} else {
			if (ItemEnable) {
				ItemFactory.CreateItem( pos, ItemController.eItemType.Health );
			}
		}

		GeneratedShotNum++;
		if (GeneratedShotNum >= GenerateCount) {
			Stop();
		}
	}

}
