/*
 * Abstract base for projectiles that each frame advance Speed units per time step along Angle in
 * degrees, scaled by GameMaster.dt, and call ForcedSleep once past a DeleteOverField margin
 * outside the STGManager field. Subclasses stamp StartTime, then TimeUpdate derives LivingTime
 * from GameMaster.NowFrameTime.
 */
using UnityEngine;

public abstract class BaseShot : MonoBehaviour
{
	public float Speed, Angle;
	protected float StartTime;
	[HideInInspector]
	public float DeleteOverField = 0.4f;
	protected float LivingTime;

	protected Transform myTransform;

	// Use this for initialization
	protected virtual void Awake()
	{
		myTransform = transform;
	}

	protected void SetStartTime()
	{
		StartTime = GameMaster.NowFrameTime;
	}

	protected void TimeUpdate()
	{
		LivingTime = GameMaster.NowFrameTime - StartTime;
	}

	protected virtual void Move()
	{
		// Adding 90 degrees turns the object so its up axis faces travel; Angle 0 moves along +x.
		myTransform.rotation = Quaternion.Euler(0, 0, Angle + 90);
		Vector3 v = myTransform.position;
		v.x += Speed * Mathf.Cos(Angle * Mathf.Deg2Rad) * GameMaster.dt;
		v.y += Speed * Mathf.Sin(Angle * Mathf.Deg2Rad) * GameMaster.dt;

		myTransform.position = v;
		
		// Tests the moved position; with the default margin 0.4, x above rightField + 0.4 triggers
		// ForcedSleep.
		if(myTransform.position.x > STGManager.rightField + DeleteOverField)
		{
			ForcedSleep();
		}
		else if(myTransform.position.x < STGManager.leftField - DeleteOverField)
		{
			ForcedSleep();
		}
		else if(myTransform.position.y > STGManager.topField + DeleteOverField)
		{
			ForcedSleep();
		}
		else if(myTransform.position.y < STGManager.bottomField - DeleteOverField)
		{
			ForcedSleep();
		}
	}

	public virtual void Delete(bool UseDeadEffect){
		// The base ignores UseDeadEffect.
		GameObject.Destroy (gameObject);
	}

	/// <summary>
	/// Empty here, so an off-field shot keeps moving unless a subclass overrides this.
	/// </summary>
	protected virtual void ForcedSleep()
	{
	}
}
