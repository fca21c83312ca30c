// Stand-in for the Standard Assets image effects of Unity 4 (ImageEffectBase, Blur, GlobalFog):
// only the members the game calls; nothing is rendered.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material m_Material;

	// Made on first use from the effect's shader (a blank material here).
	protected Material material
	{
		get
		{
			if (m_Material == null) m_Material = new Material(shader);
			return m_Material;
		}
	}
}

public class Blur : MonoBehaviour
{
	public float blurSize = 3f;
}

public class GlobalFog : MonoBehaviour
{
	public float globalDensity = 1f;
	public float startDistance = 200f;
}
