/*
 * Holds one camera-shake request. Each Shake call advances its clock by GameMaster.dt and returns
 * a random offset, bounded on each axis by ShakeScale times an eased strength. getEaseValue
 * returns one minus the curve value, so the strength falls from 1 to 0 over ShakeTime; only Flat
 * stays at 1. When the clock passes ShakeTime it is clamped there and IsFinish is set, so the
 * owner can drop the order.
 */
using UnityEngine;

public class ShakeOrder 
{
	public enum easeType
	{
		Linear,
		Flat, InSine, OutSine, InOutSine,
		InCubic, OutCubic, InOutCubic
	}

	private Vector3 ShakeScale;
	private float ShakeTime;
	private easeType eType;

	private float CurrentProportion;
	private float CurrentTime = 0f;

	public bool IsFinish = false;
	public bool IsStatic = false;

	public ShakeOrder(Vector3 ShakeSca, float time, easeType MT, bool IsStatic)
	{
		ShakeScale = ShakeSca;
		ShakeTime = time;
		eType = MT;
		this.IsStatic = IsStatic;
	}
	public Vector3 Shake()
	{
		CurrentTime += GameMaster.dt;
		if(CurrentTime <= ShakeTime)
		{

		}
		else
		{
			// Clamping makes the last call use proportion 1, which gives a zero offset for every
			// curve except Flat.
			CurrentTime = ShakeTime;
			IsFinish = true;
		}

		// Example: with ShakeTime 2, CurrentTime 1 and InCubic, the curve is 0.125 and the
		// strength is 0.875.
		float Strength = getEaseValue (CurrentTime/ShakeTime);

		return new Vector3(Random.Range(-ShakeScale.x * Strength, ShakeScale.x * Strength), 
		                   Random.Range(-ShakeScale.y * Strength, ShakeScale.y * Strength),
		                   Random.Range(-ShakeScale.z * Strength, ShakeScale.z * Strength));
	}

	private float getEaseValue(float Proportion)
	{
		float val = Proportion;
		switch(eType)
		{
		case easeType.InSine:
			val = 1f - Mathf.Sin(Mathf.PI * 0.5f * (1f - Proportion));
			break;
		case easeType.OutSine:
			val = Mathf.Sin (Mathf.PI * 0.5f * Proportion);
			break;
		case easeType.InOutSine:
			// Each half is scaled into 0 to 0.5 or 0.5 to 1. For example, proportion 0.25 gives
			// 0.5 * (1 - sin(pi/4)), about 0.146.
			if(Proportion < 0.5f)
			{
				val = 0.5f * (1f - Mathf.Sin (Mathf.PI * 0.5f * (1f - 2f * Proportion)));
			}
			else if(Proportion > 0.5f)
			{
				val = 0.5f + 0.5f * Mathf.Sin (Mathf.PI * 0.5f * (2f * (Proportion - 0.5f)));
			}
			else
			{
				val = 0.5f;
			}
			break;
		case easeType.InCubic:
			val = Proportion * Proportion * Proportion;
			break;
		case easeType.OutCubic:
			val = 1f - Mathf.Pow (1f - Proportion, 3f);
			break;
		case easeType.InOutCubic:
			if(Proportion < 0.5f)
			{
				val = 0.5f * Mathf.Pow (2f * Proportion, 3f);
			}
			else if(Proportion > 0.5f)
			{
				val = 0.5f + 0.5f *  (1f - Mathf.Pow (1f - 2f * (Proportion - 0.5f), 3f));
			}
			else
			{
				val = 0.5f;
			}
			break;
		// Flat makes the returned strength 1 for the whole duration.
		case easeType.Flat:
			val = 0f;
			break;
		}

		return 1f - val;
	}
}
