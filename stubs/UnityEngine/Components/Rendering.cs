// Stand-in for UnityEngine's renderers, MeshFilter, Material and Shader: they hold their state and draw nothing.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] m_materials = new Material[0];

		public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;

		public Material sharedMaterial
		{
			get => m_materials.Length > 0 ? m_materials[0] : null;
			set
			{
				if (m_materials.Length == 0)
					m_materials = new Material[1];
				m_materials[0] = value;
			}
		}

		public Material[] sharedMaterials
		{
			get => (Material[])m_materials.Clone();
			set => m_materials = (Material[])value.Clone();
		}

		/// <summary>The renderer's own copies of its materials, made on first read as Unity does: a material
		/// that this renderer did not copy (one assigned, shared or another renderer's) is copied then.</summary>
		public Material material
		{
			get { Instance(); return sharedMaterial; }
			set => sharedMaterial = value;
		}

		public Material[] materials
		{
			get { Instance(); return sharedMaterials; }
			set => sharedMaterials = value;
		}

		void Instance()
		{
			for (int i = 0; i < m_materials.Length; i++)
				if (m_materials[i] != null && m_materials[i].m_owner != this)
					m_materials[i] = new Material(m_materials[i]) { name = m_materials[i].name + " (Instance)", m_owner = this };
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }

		public Transform[] bones { get; set; } = new Transform[0];

		public Transform rootBone { get; set; }
	}

	public sealed class MeshFilter : Component
	{
		Mesh m_mesh;
		bool m_instanced;

		public Mesh sharedMesh
		{
			get => m_mesh;
			set { m_mesh = value; m_instanced = false; }
		}

		/// <summary>The filter's own copy of its shared mesh, made on first use as Unity does.</summary>
		public Mesh mesh
		{
			get
			{
				if (!m_instanced)
				{
					m_mesh = m_mesh != null ? (Mesh)Instantiate(m_mesh) : new Mesh();
					m_instanced = true;
				}
				return m_mesh;
			}
			set { m_mesh = value; m_instanced = true; }
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_props;
		internal Renderer m_owner;

		public Material(Shader shader) { this.shader = shader; m_props = new Dictionary<string, object>(); }

		public Material(Material source) { shader = source.shader; m_props = new Dictionary<string, object>(source.m_props); name = source.name; }

		internal Material() : this((Shader)null) { }

		public Shader shader { get; }

		public Color color
		{
			get => Get<Color>("_Color");
			set => m_props["_Color"] = value;
		}

		public Texture mainTexture
		{
			get => Get<Texture>("_MainTex");
			set => SetTexture("_MainTex", value);
		}

		T Get<T>(string name) => m_props.TryGetValue(name, out object v) && v is T t ? t : default(T);

		public void SetInt(string name, int value) => m_props[name] = value;

		public void SetTexture(string name, Texture value) => m_props[name] = value;

		internal override Object CloneObject() => new Material(this);
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_found = new Dictionary<string, Shader>();

		internal Shader() { }

		public static int globalMaximumLOD { get; set; } = int.MaxValue;

		/// <summary>The one shader object of that name.</summary>
		public static Shader Find(string name)
		{
			// Any name gives a shader, created on the first request and reused after that; Unity
			// returns null for a shader it cannot find.
			if (!s_found.TryGetValue(name, out Shader s))
				s_found[name] = s = new Shader { name = name };
			return s;
		}

		/// <summary>
		/// The body is empty here, whereas Unity compiles the shader variants.
		/// </summary>
		public static void WarmupAllShaders() { }
	}

	public sealed class RenderSettings
	{
		public static Color ambientSkyColor { get; set; }

		public static Color ambientEquatorColor { get; set; }

		public static Color ambientGroundColor { get; set; }
	}
}

namespace UnityEngine.Rendering
{
	public enum LightProbeUsage
	{
		Off = 0,
		BlendProbes = 1
	}
}
