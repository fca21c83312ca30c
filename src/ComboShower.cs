/*
 * Counts a hit number upward: Awake makes two child sprites from the prefab, Start ticks every
 * 4/60 s, and each tick shows the next number on the second child until ComboNum is reached.
 */
using UnityEngine;

public class ComboShower : MonoBehaviour {
	public int ComboNum;	
	public int BasePoint;

	[SerializeField]	
	private GameObject ChildSpritePrefab;
	[SerializeField]	
	private Sprite[] HitNumberSprites;
	[SerializeField]
	private Sprite[] BasePointSprites;

	private SpriteRenderer[] SRerAry;
	private int NowNumber;


	// Use this for initialization
	void Awake () {
		SRerAry = new SpriteRenderer[2];
		for(int i=0;i<2;i++){
			SRerAry[i] = (GameObject.Instantiate (ChildSpritePrefab, transform.position, Quaternion.identity) as GameObject).GetComponent<SpriteRenderer>();
			SRerAry[i].gameObject.transform.parent = this.transform;
		}
	}


	// Use this for initialization
	void Start () {
		NowNumber = 0;
		InvokeRepeating("invUpdateCountNumber",0.0001f,4.0f/60.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void invUpdateCountNumber(){
		NowNumber++;
		// Only the last digit is shown, so 12 uses sprite 2; HitNumberSprites needs ten entries.
		SRerAry[1].sprite = HitNumberSprites[NowNumber % 10];
		if(NowNumber >= ComboNum){
			// The object is destroyed 0.5 s later, so the final number stays on screen until then.
			Destroy(gameObject,0.5f);
			CancelInvoke("invUpdateCountNumber");
		}
	}
}
