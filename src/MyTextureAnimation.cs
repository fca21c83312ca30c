using UnityEngine;

/// <summary>
/// Pooled one-shot effect: StartAnimation shows the object and plays Sprites once at AnimeSpan
/// per frame, then deactivates the object, which hands it back to ParticleFactory's pool.
/// </summary>
public class MyTextureAnimation : MonoBehaviour
{
	public Sprite[] Sprites;
	public float AnimeSpan = 1.0f/30.0f;

	private SpriteRenderer SRer;
	private int AnimeFrame;

	private void Awake(){
		SRer = GetComponent<SpriteRenderer>();
	}

	public void StartAnimation(){
		gameObject.SetActive(true);
		AnimeFrame = 0;
		CancelInvoke("UpdateSprite");
		// The tiny delay shows frame 0 almost at once, as BulletDeadEffect does.
		InvokeRepeating("UpdateSprite",0.001f,AnimeSpan);
	}

	private void UpdateSprite(){
		// Past the last sprite the object is switched off; an empty Sprites array ends at once.
		if(AnimeFrame >= Sprites.Length){
			CancelInvoke("UpdateSprite");
			gameObject.SetActive(false);
			return;
		}
		SRer.sprite = Sprites[AnimeFrame];
		AnimeFrame++;
	}
}
