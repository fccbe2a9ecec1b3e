// Stands in for the Unity engine: Graphics.Blit and GL's immediate drawing. Nothing is drawn; Graphics keeps, for
// the current frame, each pass asked for (a blit, a camera's render, a GL primitive) with what it drew into.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Graphics
	{
		/// <summary>One pass of the frame: what it drew from (a texture or a camera), into what (null: the screen), with which material.</summary>
		public struct Pass
		{
			public Object source;
			public RenderTexture target;
			public Material material;
		}

		/// <summary>The passes of the current frame, in order; emptied as each frame begins.</summary>
		public static readonly List<Pass> passes = new List<Pass>();

		public static void Blit(Texture source, RenderTexture dest) { Blit(source, dest, null); }

		/// <summary>As in Unity: the material gets the source as _MainTex and dest becomes the active target.</summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1)
		{
			if (mat != null)
				mat.mainTexture = source;
			RenderTexture.active = dest;
			passes.Add(new Pass { source = source, target = dest, material = mat });
		}
	}

	public static class GL
	{
		public const int TRIANGLES = 4;
		public const int TRIANGLE_STRIP = 5;
		public const int QUADS = 7;
		public const int LINES = 1;

		/// <summary>The material of the last Material.SetPass, which GL primitives are drawn with.</summary>
		internal static Material material;

		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void Color(Color c) { }
		public static void TexCoord(Vector3 v) { }
		public static void Vertex3(float x, float y, float z) { }

		/// <summary>Ends a primitive: a pass of the set material's main texture into the active target.</summary>
		public static void End()
		{
			Graphics.passes.Add(new Graphics.Pass { source = material != null ? material.mainTexture : null, target = RenderTexture.active, material = material });
		}
	}
}
