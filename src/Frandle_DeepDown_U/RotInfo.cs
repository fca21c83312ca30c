/*
 * Plain holder of three public float angle fields, with no behaviour.
 */
using UnityEngine;

namespace Frandle_DeepDown_U
{
	public class RotInfo
	{
		public float angle, relativeAngleL, relativeAngleR;
	}
}
