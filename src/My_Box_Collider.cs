using UnityEngine;

public class My_Box_Collider : MonoBehaviour
{
	// Center is an offset from the transform; Size is the full width and height
	// (CollisionManager.HitCheckBox).
	public Vector2 Center;
	public Vector2 Size;
}
