// Engine stand-in: UnityEngine.Collider (no physics runs; Raycast tests a ray against the collider's
// axis-aligned bounds), Rigidbody (a value holder) and Bounds (real arithmetic).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		// The shape as a box around the transform, in local units (a unit cube, as a default BoxCollider).
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 world = Vector3.Scale(new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)), size);
				return new Bounds(transform.TransformPoint(center), world);
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			if (!enabled || !gameObject.activeInHierarchy) return false;
			if (!bounds.IntersectRay(ray, out float d, out Vector3 normal) || d > distance) return false;
			hitInfo.point = ray.GetPoint(d);
			hitInfo.normal = normal;
			hitInfo.distance = d;
			return true;
		}
	}

	public sealed class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		// Slab test: the distance along the ray to the first face it enters (0 if it starts inside).
		internal bool IntersectRay(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
			float tmin = 0f, tmax = float.PositiveInfinity;
			normal = -d;
			distance = 0f;
			for (int axis = 0; axis < 3; axis++)
			{
				float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
				float da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
				float la = axis == 0 ? lo.x : axis == 1 ? lo.y : lo.z;
				float ha = axis == 0 ? hi.x : axis == 1 ? hi.y : hi.z;
				if (Mathf.Abs(da) < 1e-8f) { if (oa < la || oa > ha) return false; continue; }
				float t1 = (la - oa) / da, t2 = (ha - oa) / da;
				float sign = -1f;
				if (t1 > t2) { float tt = t1; t1 = t2; t2 = tt; sign = 1f; }
				if (t1 > tmin)
				{
					tmin = t1;
					normal = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
				}
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			distance = tmin;
			return true;
		}
	}
}
