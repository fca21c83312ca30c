/*
 * Marks a spot in the scene: Release spawns PostPrefab at this position with z flattened to 0, and
 * an editor gizmo draws a wire cube there.
 */
using UnityEngine;

public class ObjectPoster : MonoBehaviour {

	[SerializeField] protected Color
		GizmoColor = Color.white;

	public GameObject
		PostPrefab;

	protected virtual void Start() { }
	protected virtual void Update() { }

	public virtual void Release() {
		Vector3 p = transform.position;
		p.z = 0;

		Instantiate(PostPrefab, p, Quaternion.identity);
	}

	protected virtual void OnDrawGizmos() {

		Gizmos.color = GizmoColor;
		Gizmos.DrawWireCube(transform.position, new Vector3(0.6f, 0.6f, 0.6f));
	}

	protected virtual void OnDrawGizmosSelected() { }

}
