// Stands in for the Unity engine: renderers, meshes, materials, shaders and textures. Nothing is drawn; each
// keeps the state the game sets and reads back, and a renderer's material is its own copy of the shared one,
// made on first access, as in Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Nothing is drawn; each class keeps the values the game sets. Shader.Find gives a new blank
	/// shader for any name, where Unity gives null for a name it does not know. Shader globals set
	/// here are only stored.
	/// </summary>
	public class Texture : Object
	{
		public int width { get; set; } = 1;
		public int height { get; set; } = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, object> globals = new Dictionary<string, object>();

		/// <summary>A shader by name; every name stands for a blank shader here.</summary>
		public static Shader Find(string name) { return new Shader { name = name }; }

		public static void SetGlobalTexture(string propertyName, Texture value) { globals[propertyName] = value; }
		public static void SetGlobalFloat(string propertyName, float value) { globals[propertyName] = value; }
		public static void SetGlobalVector(string propertyName, Vector4 value) { globals[propertyName] = value; }
	}

	public partial class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		internal Material() { }

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			foreach (var p in source.properties)
				properties[p.Key] = p.Value;
			name = source.name;
		}

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		T Get<T>(string name, T fallback)
		{
			object value;
			return properties.TryGetValue(name, out value) && value is T ? (T)value : fallback;
		}

		public void SetColor(string propertyName, Color value) { properties[propertyName] = value; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetTexture(string propertyName, Texture value) { properties[propertyName] = value; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTextureOffset(string propertyName, Vector2 value) { properties[propertyName + "_ST.offset"] = value; }
		public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_ST.offset", Vector2.zero); }
		public void SetTextureScale(string propertyName, Vector2 value) { properties[propertyName + "_ST.scale"] = value; }
		public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "_ST.scale", Vector2.one); }
	}

	public sealed partial class Mesh : Object
	{
		/// <summary>
		/// These arrays are held by reference, so changing an element changes the mesh. Unity's
		/// getters return copies that must be assigned back.
		/// </summary>
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }

		public void Clear()
		{
			vertices = new Vector3[0];
			normals = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			triangles = new int[0];
			bounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			if (vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			var b = new Bounds(vertices[0], Vector3.zero);
			foreach (var v in vertices)
				b.Encapsulate(v);
			bounds = b;
		}
	}

	public sealed class MeshFilter : Component
	{
		Mesh meshInstance;

		public Mesh sharedMesh { get; set; }

		/// <summary>The filter's own copy of the shared mesh, made on first access.</summary>
		public Mesh mesh
		{
			get
			{
				if (meshInstance == null)
				{
					meshInstance = sharedMesh != null ? (Mesh)Instantiate(sharedMesh) : new Mesh();
					sharedMesh = meshInstance;
				}
				return meshInstance;
			}
			set { meshInstance = value; sharedMesh = value; }
		}
	}

	public partial class Renderer : Component
	{
		Material[] shared = new Material[0];
		bool instanced;

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";

		/// <summary>
		/// The mesh box is moved and scaled but not rotated. Unity's bounds box the rotated
		/// corners, so a rotated object gets a different box here.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				var filter = GetComponent<MeshFilter>();
				var mesh = this is SkinnedMeshRenderer ? ((SkinnedMeshRenderer)this).sharedMesh : filter != null ? filter.sharedMesh : null;
				var local = mesh != null ? mesh.bounds : new Bounds();
				return new Bounds(transform.TransformPoint(local.center), Vector3.Scale(local.size, transform.lossyScale));
			}
		}

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set { shared = new[] { value }; instanced = false; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); instanced = false; }
		}

		public Material material
		{
			get { return materials.FirstOrDefault(); }
		}

		/// <summary>The renderer's own copies of its shared materials, made on first access.</summary>
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					shared = shared.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
					instanced = true;
				}
				return (Material[])shared.Clone();
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
	}
}
