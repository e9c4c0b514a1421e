// Stand-in for the engine's rendering objects (Renderer, Material, Shader, Texture2D, Sprite...): values held, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Find always returns a new shader with the given name in this stub, while Unity returns
		/// null when no shader has that name.
		/// </summary>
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

		internal Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// 그림이 없으니 모든 점이 비었다 (no picture: every pixel is clear)
		public Color32[] GetPixels32() { return new Color32[width * height]; }
		public Color GetPixel(int x, int y) { return Color.clear; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; internal set; }
		public Rect rect { get; internal set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// The pivot is ignored in this stub, and so is pixelsPerUnit in the overload below,
			// while Unity stores both on the sprite.
			return new Sprite { texture = texture, rect = rect };
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return Create(texture, rect, pivot);
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

		internal Material() { }

		public Material(Shader shader) { this.shader = shader; }

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = -1;

		public void SetColor(string name, Color value) { m_values[name] = value; }
		public void SetFloat(string name, float value) { m_values[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { m_values[name + "_ST"] = value; }
	}

	public class Renderer : Component
	{
		Material[] m_materials = new Material[0];

		public bool enabled { get; set; } = true;
		/// <summary>
		/// Bounds are always empty in this stub, while Unity gives the world-space box of the
		/// rendered object.
		/// </summary>
		public Bounds bounds { get { return new Bounds(); } }

		public Material sharedMaterial
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set { m_materials = new[] { value }; }
		}

		public Material[] materials
		{
			// The same array and Material objects are handed out as sharedMaterials, while Unity's
			// materials getter gives the renderer its own copies of the materials.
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
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
		public Mesh sharedMesh { get; set; }
		public Bounds localBounds { get; set; }
	}

	public class Mesh : Object
	{
	}

	public struct Bounds
	{
		public Vector3 extents;
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public enum ParticleSystemShapeType
	{
		Cone = 4,
		SkinnedMeshRenderer = 14
	}

	public enum ParticleSystemEmissionType
	{
		Time = 0
	}

	// 모듈은 계의 값을 바로 읽고 쓴다 (modules read and write their system's values, as in the engine)
	public class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constant;

			public MinMaxCurve(float constant) { this.constant = constant; }
		}

		public struct ShapeModule
		{
			internal ParticleSystem m_system;

			public bool enabled { get { return m_system.m_shapeEnabled; } set { m_system.m_shapeEnabled = value; } }
			public ParticleSystemShapeType shapeType { get { return m_system.m_shapeType; } set { m_system.m_shapeType = value; } }
			public SkinnedMeshRenderer skinnedMeshRenderer { get { return m_system.m_skinnedMeshRenderer; } set { m_system.m_skinnedMeshRenderer = value; } }
		}

		public struct EmissionModule
		{
			internal ParticleSystem m_system;

			public bool enabled { get { return m_system.m_emissionEnabled; } set { m_system.m_emissionEnabled = value; } }
			public ParticleSystemEmissionType type { get { return m_system.m_emissionType; } set { m_system.m_emissionType = value; } }
			public MinMaxCurve rate { get { return m_system.m_rate; } set { m_system.m_rate = value; } }
		}

		internal bool m_shapeEnabled = true;
		internal ParticleSystemShapeType m_shapeType = ParticleSystemShapeType.Cone;
		internal SkinnedMeshRenderer m_skinnedMeshRenderer;
		internal bool m_emissionEnabled = true;
		internal ParticleSystemEmissionType m_emissionType;
		internal MinMaxCurve m_rate = new MinMaxCurve(10f);

		public ShapeModule shape { get { return new ShapeModule { m_system = this }; } }
		public EmissionModule emission { get { return new EmissionModule { m_system = this }; } }
		public Vector3 startRotation3D { get; set; }
		/// <summary>
		/// Play has an empty body in this stub, so nothing is emitted, unlike Unity, which starts
		/// the system.
		/// </summary>
		public void Play() { }
	}
}
