// Engine stand-in: renderers and materials - plain value holders; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_SharedMaterial;
		bool m_MaterialOwned;
		public bool enabled = true;
		public int sortingLayerID;
		public int sortingOrder;

		/// <summary>As in Unity, the first read gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (!m_MaterialOwned)
				{
					m_SharedMaterial = m_SharedMaterial == null ? new Material((Shader)null) : new Material(m_SharedMaterial);
					m_MaterialOwned = true;
				}
				return m_SharedMaterial;
			}
			set { m_SharedMaterial = value; m_MaterialOwned = true; }
		}
		public Material sharedMaterial { get { return m_SharedMaterial; } set { m_SharedMaterial = value; m_MaterialOwned = false; } }
		internal override void AfterClone() { m_MaterialOwned = false; }
	}

	public class MeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public sealed class Sprite : Object { }

	public class Shader : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out var c) ? c : Color.white; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out var o) ? o : Vector2.zero; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class RenderTexture : Texture
	{
		/// <summary>
		/// The depth argument is dropped, and Create and Release below do nothing beyond returning
		/// true; in Unity depth sets the depth-buffer bits, and Create and Release allocate and
		/// free the texture on the GPU.
		/// </summary>
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public bool Create() { return true; }
		public void Release() { }
	}
}
