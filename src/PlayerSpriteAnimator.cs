/*
 * Chooses the player's sprite each frame from a status in the range -4..4. Status 0 loops the
 * front sprites, ±4 loops the side sprites, and ±1 to ±3 show single transition sprites. A
 * negative status mirrors the sprite by turning it 180° around Y. A coroutine advances the loop
 * frame at a fixed rate.
 */
using UnityEngine;
using System.Collections;

public class PlayerSpriteAnimator : MonoBehaviour {

	[HideInInspector] public SpriteRenderer SRer;
	
	/// <summary>
	/// Both spans are 2/24 s, so a looping animation advances about 12 frames per second.
	/// </summary>
	private const float FrontAnimeSpan = 2f/24f;
	private const float SideAnimeSpan = 2f/24f;
	
	private int AnimeStatus = 0;
	private int AnimeFrame = 0;
	
	[SerializeField] private Sprite[] FrontSprites;
	[SerializeField] private Sprite[] SideSprites;
	[SerializeField] private Sprite[] TransSprites;


	void Awake(){
		SRer = GetComponent<SpriteRenderer>();
		// Passes this animator to a handler named setPlayerSpriteAnimator on this object or its
		// parents.
		SendMessageUpwards("setPlayerSpriteAnimator", this);
	}

	// Use this for initialization
	void Start () {
		// Started by string name, so that StopCoroutine("AnimeUpdateThread") in SetAnimeStatus can
		// stop it.
		StartCoroutine("AnimeUpdateThread",FrontAnimeSpan);
	}
	
	IEnumerator AnimeUpdateThread(float time){
		while(true){
			yield return new WaitForSeconds(time);
			AnimeFrame++;
		}
	}

	public void SetAnimeStatus(int status){
		// Only a change of status restarts the frame counter. For ±1 to ±3 the counter is left
		// stopped, because those statuses show a single sprite.
		if(AnimeStatus != status){
			AnimeFrame = 0;
			StopCoroutine("AnimeUpdateThread");
			if(status == 0){
				StartCoroutine("AnimeUpdateThread",FrontAnimeSpan);
			}
			else if(status == 4 || status == -4){
				StartCoroutine("AnimeUpdateThread",SideAnimeSpan);
			}
		}

		AnimeStatus = status;
	}


	void LateUpdate(){
		if(AnimeStatus < 0){
			transform.localRotation = Quaternion.Euler(new Vector3(0f,180f,0f));
		}
		else{
			transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,0f));	
		}

		switch(AnimeStatus){
		case 0:
			// The modulo loops the counter over the array. For example, frame 7 with 4 sprites
			// shows sprite 3.
			SRer.sprite = FrontSprites[AnimeFrame % FrontSprites.Length];
			break;
		case 4: case -4:
			SRer.sprite = SideSprites[AnimeFrame % SideSprites.Length];
			break;
		case 1: case -1:
			SRer.sprite = TransSprites[0];
			break;
		case 2: case -2:
			SRer.sprite = TransSprites[1];
			break;
		case 3: case -3:
			SRer.sprite = TransSprites[2];
			break;
		}
	}
}
