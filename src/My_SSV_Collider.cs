/*
 * Describes an object's hit shape as circles offset from its transform and tracks its current and
 * previous-frame positions. A hit is delivered by calling Collide, which passes the
 * SSV_Collide_Information through SendMessage to On_My_SSV_Collision_Enter on the same GameObject,
 * but only while CollideEnabled is set.
 */
using UnityEngine;

public class SSV_Collide_Information
{
	public My_SSV_Collider SSV_Collider;
	public My_SSV_Collider.Info[] SSV_Infomations;
	public My_SSV_Collider.Info HitSSVinfo;
	public float? HitTime;
}
public class My_SSV_Collider : MonoBehaviour
{
	[System.Serializable]
	public class Info
	{
		public float Radius;
		public Vector2 Center;
	}
	public Info[] SSV_Informations;

    [HideInInspector]
    public Vector2 PosVec;

    [HideInInspector]
    public Vector2 uPosVec;

    public bool CollideEnabled = true;

    private void Awake()
    {
        init();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The old PosVec is copied out before being overwritten, so uPosVec holds the position
        // from the previous Update.
        uPosVec = PosVec;
        PosVec = transform.position;
    }

    public void init()
    {
        // Setting both to the current position makes the first frame show no movement.
        PosVec = transform.position;
        uPosVec = PosVec;
    }

    public void Collide(SSV_Collide_Information ColInfo)
	{
        if (CollideEnabled)
        {
            gameObject.SendMessage("On_My_SSV_Collision_Enter", ColInfo);
        }
	}

	void OnDrawGizmos()
	{
		foreach(var a in SSV_Informations)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere(transform.position + new Vector3(a.Center.x,a.Center.y), a.Radius);
		}
	}

}
