// Stand-in for TextMesh Pro (third-party text asset, the Unity 4 era API): only the members the game calls.
using UnityEngine;

namespace TMPro
{
	public enum AnchorPositions { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	// A MonoBehaviour in the original; it keeps what is set and draws nothing.
	public class TextMeshPro : MonoBehaviour
	{
		public string text = "";
		public Color32 color = new Color32(255, 255, 255, 255);
		public float fontSize = 36f;
		public AnchorPositions anchor = AnchorPositions.TopLeft;
	}

	// Used by the game only as a field type.
	public class TextMeshProFloatingText : MonoBehaviour { }
}
