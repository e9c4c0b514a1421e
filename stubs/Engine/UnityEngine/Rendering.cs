// Stand-in for the engine's rendering objects (Renderer, Material, Shader, Texture2D, Sprite...): values held, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class ShaderVariantCollection : Object
	{
		public void WarmUp() { }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		internal Texture2D() : this(8, 8) { }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; internal set; }
		public Rect rect { get; internal set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

		internal Material() { }

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			shader = source.shader;
			m_values = new Dictionary<string, object>(source.m_values);
		}

		public Shader shader { get; set; }

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetValue<Texture>("_MainTex"); }
			set { m_values["_MainTex"] = value; }
		}

		T GetValue<T>(string name)
		{
			object value;
			return m_values.TryGetValue(name, out value) && value is T ? (T)value : default(T);
		}

		public void SetColor(string name, Color value) { m_values[name] = value; }
		public Color GetColor(string name) { return m_values.ContainsKey(name) ? GetValue<Color>(name) : Color.white; }
		public void SetFloat(string name, float value) { m_values[name] = value; }
		public float GetFloat(string name) { return GetValue<float>(name); }
	}

	public class Renderer : Component
	{
		Material[] m_materials = new Material[0];

		public bool enabled { get; set; } = true;

		public Material material
		{
			get
			{
				if (m_materials.Length == 0)
					m_materials = new[] { new Material((Shader)null) };
				return m_materials[0];
			}
			set { m_materials = new[] { value }; }
		}

		public Material sharedMaterial
		{
			get { return material; }
			set { material = value; }
		}

		public Material[] materials
		{
			get { return m_materials; }
			set { m_materials = value; }
		}

		public Material[] sharedMaterials
		{
			get { return m_materials; }
			set { m_materials = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class ParticleSystem : Component
	{
		public struct ShapeModule
		{
		}

		public struct EmissionModule
		{
		}

		public ShapeModule shape { get { return new ShapeModule(); } }
		public EmissionModule emission { get { return new EmissionModule(); } }
	}
}
