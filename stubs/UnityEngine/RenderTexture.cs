// Stands in for the Unity engine: RenderTexture, a sized placeholder (nothing is drawn into it), with Unity's pool
// of temporary textures.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public class RenderTexture : Texture
	{
		static readonly List<RenderTexture> freeTemporaries = new List<RenderTexture>();
		bool created;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}

		/// <summary>The render target drawing goes to; null is the screen.</summary>
		public static RenderTexture active { get; set; }

		public int depth { get; set; }
		public bool isPowerOfTwo { get; set; }
		public bool isCubemap { get; set; }
		public bool useMipMap { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public int anisoLevel { get; set; } = 1;

		public bool Create()
		{
			created = true;
			return true;
		}

		public void Release() { created = false; }

		public bool IsCreated() { return created; }

		/// <summary>A released temporary of that size and depth if one is free, else a new one.</summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0)
		{
			var texture = freeTemporaries.Find(t => t && t.width == width && t.height == height && t.depth == depthBuffer);
			if (texture != null)
				freeTemporaries.Remove(texture);
			else
				texture = new RenderTexture(width, height, depthBuffer);
			texture.Create();
			return texture;
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
			if (temp != null && !freeTemporaries.Contains(temp))
				freeTemporaries.Add(temp);
		}
	}
}
