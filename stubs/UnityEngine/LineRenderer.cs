// Engine stand-in: UnityEngine.LineRenderer and TrailRenderer - value holders that keep what is set
// (the line's positions included); nothing is drawn.
namespace UnityEngine
{
	public sealed class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];
		public float startWidth = 1f, endWidth = 1f;
		public Color startColor = Color.white, endColor = Color.white;
		public bool useWorldSpace = true;

		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count < 0 ? 0 : count); }
		public int positionCount { get { return positions.Length; } set { SetVertexCount(value); } }
		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			positions[index] = position;
		}
		public Vector3 GetPosition(int index) { return positions[index]; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public sealed class TrailRenderer : Renderer
	{
		public float time = 5f;
		public float startWidth = 1f, endWidth = 1f;
		public bool autodestruct;
	}
}
