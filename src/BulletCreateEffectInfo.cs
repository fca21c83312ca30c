using UnityEngine;

/// <summary>
/// Holds the settings for a fire effect, with room for seven sprites.
/// </summary>
public class BulletCreateEffectInfo : MonoBehaviour
{
	[HideInInspector]
	public float SizeFrom;
	[HideInInspector]
	public float SizeTo;
	[HideInInspector]
	public float AlphaFrom;
	[HideInInspector]
	public float AlphaTo = 1;
	[HideInInspector]
	public Sprite[] Sprites = new Sprite[7];
	[HideInInspector]
	public float AnimeLength = 0.2f;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
