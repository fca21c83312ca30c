// Engine stand-in: UnityEngine.LineRenderer and TrailRenderer - value holders that keep what is set
// (the line's positions included); nothing is drawn.
namespace UnityEngine
{
	public sealed class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];
		public float startWidth = 1f, endWidth = 1f;

		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count < 0 ? 0 : count); }
		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			positions[index] = position;
		}
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public sealed class TrailRenderer : Renderer
	{
		public float time = 5f;
		public float startWidth = 1f, endWidth = 1f;
	}
}
