/*
 * Plays a sprite sequence once, one frame every AnimeSpan seconds through InvokeRepeating, and
 * then hides the renderer.
 */
using UnityEngine;

public class BulletDeadEffect : MonoBehaviour
{
	public Sprite[] Sprites;

	public SpriteRenderer SRer;
	private int AnimeFrame;
	public float AnimeSpan = 1.0f/30.0f;

	// Use this for initialization
	private void Awake(){
		SRer = GetComponent<SpriteRenderer>();
		SRer.enabled = false;
	}

	// Update is called once per frame
	private void Update ()
	{
	
	}

	public void StartAnimation(){

		SRer.enabled = true;
		AnimeFrame = 0;
		SRer.sprite = Sprites[0];
		InvokeRepeating("UpdateSprite",0.001f,AnimeSpan);
	}

	public void ResetAnimation(){
		CancelInvoke();
		SRer.enabled = false;
	}

	/// <summary>
	/// The index moves up after each frame is shown: with 3 sprites it shows 0, 1, 2 and then
	/// stops.
	/// </summary>
	private void UpdateSprite(){
		SRer.sprite = Sprites[AnimeFrame];
		AnimeFrame++;
		if(AnimeFrame >= Sprites.Length){
			EndExecAnimation();
			CancelInvoke("UpdateSprite");
		}
	}

	private void EndExecAnimation(){
		SRer.enabled = false;
	}
}
