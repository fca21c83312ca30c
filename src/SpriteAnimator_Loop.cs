/*
 * Loops through Sprites on a repeating invoke every AnimeTimeSpan seconds, wrapping the frame
 * index with modulo.
 */
using UnityEngine;

public class SpriteAnimator_Loop : MonoBehaviour {

	[SerializeField] private float
		AnimeTimeSpan = 1.0f / 60.0f;

	[SerializeField] private Sprite[]
		Sprites;

	private SpriteRenderer
		SRer;

	private int
		animeFrame = 0;

	void Awake() {
		SRer = GetComponent<SpriteRenderer>();
	}

	void Start() {
		// The interval is read once here, so later changes to AnimeTimeSpan have no effect.
		InvokeRepeating("SpriteAnimation", AnimeTimeSpan, AnimeTimeSpan);
	}

	void Update() { }

	private void SpriteAnimation() {
		SRer.sprite = Sprites[animeFrame % Sprites.Length];
		animeFrame++;
	}
}
