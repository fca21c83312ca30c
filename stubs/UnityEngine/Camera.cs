// Engine stand-in: UnityEngine.Camera - a value holder; nothing is rendered.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		/// <summary>The ray from the camera through a screen point (pixels), for a perspective camera.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float pw = rect.width * Screen.width, ph = rect.height * Screen.height;
			float nx = pw > 0f ? (position.x - rect.x * Screen.width) / pw * 2f - 1f : 0f;
			float ny = ph > 0f ? (position.y - rect.y * Screen.height) / ph * 2f - 1f : 0f;
			float aspect = ph > 0f ? pw / ph : 1f;
			Transform t = transform;
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 dir = t.forward + t.right * (nx * tan * aspect) + t.up * (ny * tan);
			return new Ray(t.position + dir * nearClipPlane, dir);
		}

		public static Camera main { get { var go = GameObject.FindWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }
		public static Camera current { get { return main; } }
	}
}
