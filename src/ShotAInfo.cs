/*
 * Inspector-set description of one bullet kind: sprite sets, animation timing, off-screen margin,
 * effect prefabs, trail settings and shoot-sound type. ShotA reads TrailInfo from it when it adds
 * a trail.
 */
using UnityEngine;

public class ShotAInfo : MonoBehaviour 
{
	/// <summary>
	/// Equals the seven entries of the Color enum below.
	/// </summary>
	public const int ColorNum = 7;
	[System.Serializable]
	public class CShotGraphic
	{
		public Sprite[] MainSprite;
	}
	[System.Serializable]
	public class CTrailInfo
	{
		public float time = 0.5f;
		public float StartWidth = 0.1f;
		public float EndWidth = 0.01f;
	}
	
	public enum Color
	{
		RED,
		GREEN,
		BLUE,
		PURPLE,
		YELLOW,
		AQUA,
		ORANGE
	}

	public enum e_ShootSE
	{
		Type0,
		Type1,
		Type2
	}

	//セッティング
	//-------
	public int AnimeNum = 1;
	public float AnimeTimeSpan = 0.1f;
	public float DeleteOverField = 0.4f;//画面外に消えたと判断するドット数
	[HideInInspector] public CShotGraphic[] ShotGraphics;
	public GameObject CreateEffectprefab;
	public GameObject DeadEffectprefab;

	public CTrailInfo TrailInfo;

	public e_ShootSE ShootSE_Type = e_ShootSE.Type0;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
