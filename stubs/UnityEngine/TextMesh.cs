// Engine stand-in: UnityEngine.TextMesh (3D text drawn by the MeshRenderer it requires) and Font -
// value holders that keep what is set; nothing is drawn.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft = 0, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	[RequireComponent(typeof(MeshRenderer))]
	public sealed class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public Color color = Color.white;
	}

	public sealed class Font : Object
	{
		public Material material;
	}

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];

		// As in Unity, reading gives a copy and writing copies in, so a caller's array is never shared.
		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
	}
}
