using UnityEngine;

public class BulletDeadEffectInfo : MonoBehaviour
{
	[System.Serializable]
	public class CEffectGraphic{
		public Sprite[] MainSprite;
	}
	[HideInInspector]
	public CEffectGraphic[] EffectGraphics = new CEffectGraphic[7];
	/// <summary>
	/// AnimeNum selects which shooting pattern the effect is for.
	/// </summary>
	public int AnimeNum = 1;// 1 ... single ball shooting 4 ... all cardinal direction shooting effect 8 ... 8 way shooting effect
	public float AnimeSpan = 1.0f/30.0f;
	// Use this for initialization
	private void Start ()
	{
	
	}

	// Update is called once per frame
	private void Update ()
	{
	
	}


}
