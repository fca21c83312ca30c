using UnityEngine;

public class ItemGenerator : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// One Point item is spawned per frame for 1/3 s, within ±1 unit. At 60 fps that is about
		// 20 items; the count depends on frame rate.
		Destroy(this.gameObject, 1f/3f);
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 position = transform.position;

		position += new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		ItemFactory.CreateItem(position, ItemController.eItemType.Point);
	}
}
