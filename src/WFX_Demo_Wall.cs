/*
 * When clicked, it raycasts the mouse ray against this collider up to 9999 units and spawns a demo
 * particle at the hit, with its forward axis along the surface normal.
 */
using UnityEngine;

public class WFX_Demo_Wall : MonoBehaviour
{
	public WFX_Demo demo;

	void OnMouseDown()
	{
		RaycastHit hit = new RaycastHit();
		if(collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 9999f))
		{
			GameObject newParticle = demo.spawnParticle();
			newParticle.transform.position = hit.point;
			newParticle.transform.rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);
		}
	}
}
