/*
 * Rotates this object from mouse movement every frame, turning yaw from horizontal motion, pitch
 * from vertical motion, or both, as chosen by axes. Pitch is accumulated in rotationY and clamped
 * there.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {
	
	public enum RotationAxes {
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
	//スクリーンの回転を反映したい軸を指定します
	public RotationAxes axes = RotationAxes.MouseXAndY;
	//感度X
	public float sensitivityX = 15F;
	//感度Y
	public float sensitivityY = 15F;
	//回転の最小値X
	public float minimumX = -360F;
	//回転の最大値X
	public float maximumX = 360F;
	//回転の最小値Y
	public float minimumY = -60F;
	//回転の最大値Y
	public float maximumY = 60F;
	//Y軸の回転
	private float rotationY = 0F;

	void Update ()
	{
		//XとYの両方の回転を反映させたいとき
		if (axes == RotationAxes.MouseXAndY)
		{
			//オブジェクトからY方向の数字を取ってきて、加算して代入
			float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;

			//足した結果をyに突っ込む
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			//突っ込んだ結果をminimumYからmaximumYの範囲に収めるようにして、yをさらに上書き
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);

			// Pitch is negated so that moving the mouse up tilts the object upward. It comes from
			// the clamped rotationY rather than the transform, whose Euler angles read back in the
			// range 0 to 360.
			transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
		}
		else if (axes == RotationAxes.MouseX)//X軸にだけ回転を反映したいとき
		{
			//this.transformにアクセスして、回転を変更
			transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
		}
		else //Y軸にだけ回転を反映したいとき
		{
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
		}
	}
	
	
	void Start ()
	{
		if (GetComponent<Rigidbody>())
		{
			// Freezing rotation stops physics from turning the body against the rotation the mouse
			// sets.
			GetComponent<Rigidbody>().freezeRotation = true;
		}
	}
}
