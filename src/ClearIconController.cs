/*
 * A sprite icon that starts fully transparent and fades in or out over 0.3 s from its current
 * alpha through iTween, changing only the alpha.
 */
using UnityEngine;

public class ClearIconController : MonoBehaviour
{
	SpriteRenderer MySRer;

	void Awake()
	{
		MySRer = GetComponent<SpriteRenderer>();
		MySRer.color = new Color(1, 1, 1, 0);
	}

	public void Show(){
		iTween.ValueTo(gameObject, iTween.Hash("from", MySRer.color.a, "to", 1f, "time", 0.3f, "onupdate", "updateAlpha"));
	}

	public void Hide(){
		iTween.ValueTo(gameObject, iTween.Hash("from", MySRer.color.a, "to", 0f, "time", 0.3f, "onupdate", "updateAlpha"));
	}

	void updateAlpha(float value){
		Color color = MySRer.color;
		color.a = value;
		MySRer.color = color;
	}
}
