/*
 * Sends the attached camera's image into a screen-sized RenderTexture, exposed as renderTexture,
 * instead of the screen while useRenderTarget is on. Update watches that flag and reapplies the
 * camera's target and viewport only when it changes. Start creates the texture and applies the
 * current setting, and Awake switches on depth texture rendering for the main camera.
 */
using UnityEngine;

[AddComponentMenu("ELBERO/Rendering/Effects/FluidRenderTarget")]
public class FluidRenderTarget : MonoBehaviour
{
	public bool useRenderTarget = true;

	/// <summary>
	/// Starts equal to the default so that Update does nothing at first; Start applies the real
	/// state itself.
	/// </summary>
	private bool lastUseRenderTarget = true;

	public RenderTexture renderTexture { get; private set; }

	private void Awake()
	{
		Camera.main.depthTextureMode = DepthTextureMode.Depth;
	}

	private void Start()
	{
		renderTexture = new RenderTexture(Screen.width, Screen.height, 1);
		renderTexture.isPowerOfTwo = true;
		renderTexture.filterMode = FilterMode.Bilinear;
		renderTexture.Create();
		UpdateRenderTargetUsage();
	}

	private void OnDestroy()
	{
		renderTexture.Release();
	}

	private void Update()
	{
		if (lastUseRenderTarget != useRenderTarget)
		{
			lastUseRenderTarget = useRenderTarget;
			UpdateRenderTargetUsage();
		}
	}

	/// <summary>
	/// While the target is on, the image goes only into renderTexture and dest is not written.
	/// </summary>
	private void OnRenderImage(RenderTexture source, RenderTexture dest)
	{
		if (useRenderTarget)
		{
			Graphics.Blit(source, renderTexture);
		}
		else
		{
			// Source is copied straight to dest, so the screen keeps its picture while
			// the render target is off.
			Graphics.Blit(source, dest);
		}
	}

	private void UpdateRenderTargetUsage()
	{
		Camera component = GetComponent<Camera>();
		if (useRenderTarget)
		{
			component.targetTexture = renderTexture;
			float num = (float)Screen.width / (float)Screen.height;
			component.rect = new Rect(0f, 0f, 1f, 1f * num);
		}
		else
		{
			component.targetTexture = null;
			component.rect = new Rect(0f, 0f, 1f, 1f);
		}
	}
}
