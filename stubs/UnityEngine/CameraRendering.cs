// Stands in for the Unity engine: a camera's rendering. Nothing is drawn: each enabled camera renders once a
// frame after LateUpdate (by depth), sending OnPreCull to its scripts, and its image effects (OnRenderImage)
// run in component order on temporary textures of its pixel size, the last one writing to its target texture
// (null: the screen). Each render is a pass in Graphics.passes.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[System.Flags]
	public enum DepthTextureMode
	{
		None = 0,
		Depth = 1,
		DepthNormals = 2,
		MotionVectors = 4
	}

	public enum RenderingPath
	{
		UsePlayerSettings = -1,
		VertexLit = 0,
		Forward = 1,
		DeferredLighting = 2,
		DeferredShading = 3
	}

	public sealed class Skybox : Behaviour
	{
		public Material material { get; set; }
	}

	public sealed partial class Camera
	{
		static readonly System.Type[] imageArguments = { typeof(RenderTexture), typeof(RenderTexture) };

		public RenderTexture targetTexture { get; set; }
		public DepthTextureMode depthTextureMode { get; set; }
		public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;

		/// <summary>Renders now, as the frame does: OnPreCull to the camera's scripts, the view, then the image effects.</summary>
		public void Render()
		{
			foreach (var behaviour in gameObject.GetComponents<MonoBehaviour>())
				if (behaviour.isActiveAndEnabled && Messages.Find(behaviour.GetType(), "OnPreCull") != null)
					Messages.Invoke(behaviour, "OnPreCull");
			var effects = new List<KeyValuePair<MonoBehaviour, MethodInfo>>();
			foreach (var behaviour in gameObject.GetComponents<MonoBehaviour>())
			{
				var method = behaviour.isActiveAndEnabled ? ImageEffect(behaviour.GetType()) : null;
				if (method != null)
					effects.Add(new KeyValuePair<MonoBehaviour, MethodInfo>(behaviour, method));
			}
			var source = effects.Count > 0 ? RenderTexture.GetTemporary(pixelWidth, pixelHeight, 24) : targetTexture;
			Graphics.passes.Add(new Graphics.Pass { source = this, target = source });
			for (int i = 0; i < effects.Count; i++)
			{
				var dest = i == effects.Count - 1 ? targetTexture : RenderTexture.GetTemporary(pixelWidth, pixelHeight, 0);
				try
				{
					effects[i].Value.Invoke(effects[i].Key, new object[] { source, dest });
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
				RenderTexture.ReleaseTemporary(source);
				source = dest;
			}
		}

		/// <summary>Renders the view with the shader replaced; no messages and no image effects, as in Unity.</summary>
		public void RenderWithShader(Shader shader, string replacementTag)
		{
			Graphics.passes.Add(new Graphics.Pass { source = this, target = targetTexture });
		}

		/// <summary>Renders the six faces around the camera's position into a cube render texture.</summary>
		public bool RenderToCubemap(RenderTexture cubemap, int faceMask = 63)
		{
			if (cubemap == null || !cubemap.isCubemap)
				return false;
			Graphics.passes.Add(new Graphics.Pass { source = this, target = cubemap });
			return true;
		}

		/// <summary>The frame's rendering, after LateUpdate.</summary>
		internal static void RenderFrame()
		{
			foreach (var camera in allCameras)
				if (camera && camera.isActiveAndEnabled)
					camera.Render();
		}

		static MethodInfo ImageEffect(System.Type type)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var method = t.GetMethod("OnRenderImage", flags | BindingFlags.DeclaredOnly, null, imageArguments, null);
				if (method != null)
					return method;
			}
			return null;
		}
	}
}
