// Stands in for the Unity engine: combining meshes, a material's SetPass, and a renderer's shadow and light probe
// settings (kept, nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off = 0,
		On = 1,
		TwoSided = 2,
		ShadowsOnly = 3
	}

	public enum LightProbeUsage
	{
		Off = 0,
		BlendProbes = 1,
		UseProxyVolume = 2
	}
}

namespace UnityEngine
{
	using UnityEngine.Rendering;

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	public sealed partial class Mesh
	{
		/// <summary>
		/// Appends the meshes, each moved by its matrix, into this one (one list of triangles: submeshes are not kept).
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
		{
			var verts = new List<Vector3>();
			var norms = new List<Vector3>();
			var uvs = new List<Vector2>();
			var cols = new List<Color>();
			var tris = new List<int>();
			foreach (var c in combine)
			{
				if (c.mesh == null)
					continue;
				var m = useMatrices ? c.transform : Matrix4x4.identity;
				int offset = verts.Count;
				foreach (var v in c.mesh.vertices)
					verts.Add(m.MultiplyPoint(v));
				foreach (var n in c.mesh.normals)
					norms.Add(m.MultiplyVector(n).normalized);
				uvs.AddRange(c.mesh.uv);
				cols.AddRange(c.mesh.colors);
				foreach (var t in c.mesh.triangles)
					tris.Add(t + offset);
			}
			vertices = verts.ToArray();
			normals = norms.Count == verts.Count ? norms.ToArray() : new Vector3[0];
			uv = uvs.Count == verts.Count ? uvs.ToArray() : new Vector2[0];
			colors = cols.Count == verts.Count ? cols.ToArray() : new Color[0];
			triangles = tris.ToArray();
			RecalculateBounds();
		}
	}

	public partial class Material
	{
		/// <summary>Sets the material for the GL primitives that follow.</summary>
		public bool SetPass(int pass)
		{
			GL.material = this;
			return true;
		}
	}

	public partial class Renderer
	{
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
		public bool receiveShadows { get; set; } = true;
		public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;
		public Transform probeAnchor { get; set; }

		public bool castShadows
		{
			get { return shadowCastingMode != ShadowCastingMode.Off; }
			set { shadowCastingMode = value ? ShadowCastingMode.On : ShadowCastingMode.Off; }
		}

		public bool useLightProbes
		{
			get { return lightProbeUsage != LightProbeUsage.Off; }
			set { lightProbeUsage = value ? LightProbeUsage.BlendProbes : LightProbeUsage.Off; }
		}
	}
}
