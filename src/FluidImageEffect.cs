/*
 * Adds a refracting fluid layer to the camera this component sits on. Start builds three child
 * cameras from that camera's settings: two disabled ones that draw the fluid layers off screen,
 * and an enabled foreground camera. Before each cull, OnPreCull renders the fluid colour and
 * refraction textures. OnRenderImage then distorts the camera image with the refraction texture
 * and lays the colour texture over it with the set transparency. Start must have run before the
 * first cull.
 */
using UnityEngine;

[AddComponentMenu("ELBERO/Rendering/Effects/FluidImageEffect")]
public class FluidImageEffect : MonoBehaviour
{
	public float strength = 50f;

	public float transparency = 0.25f;

	public Texture particleRefractionMap;

	public Texture particleColorMap;

	public Shader particleColorShader;

	public Shader particleRefractionShader;

	public Shader postFluidRefractionShader;

	public LayerMask fluidLayerMask;

	public LayerMask forgroundLayerMask;

	private Material mat;

	private Material alphaMaterial;

	private Camera fluidColorCam;

	private Camera fluidRefractionCam;

	private Camera forgroundCam;

	private RenderTexture fluidColorRenderTexture;

	private RenderTexture fluidRefractionRenderTexture;

	/// <summary>
	/// Colour and refraction cameras are disabled so that they draw only when OnPreCull calls them.
	/// The foreground camera stays enabled at depth 10 and draws its layers over the result without
	/// clearing.
	/// </summary>
	private void Start()
	{
		mat = new Material(postFluidRefractionShader);
		alphaMaterial = new Material(Shader.Find("Mobile/Particles/Alpha Blended"));
		GameObject gameObject = new GameObject("fluidColorCamera", typeof(Camera));
		gameObject.transform.parent = base.transform;
		gameObject.transform.position = Vector3.zero;
		fluidColorCam = gameObject.GetComponent<Camera>();
		fluidColorCam.CopyFrom(GetComponent<Camera>());
		fluidColorCam.GetComponent<Camera>().enabled = false;
		fluidColorCam.hideFlags = HideFlags.HideAndDontSave;
		fluidColorCam.depthTextureMode = DepthTextureMode.None;
		fluidColorCam.cullingMask = fluidLayerMask.value;
		fluidColorCam.clearFlags = CameraClearFlags.Color;
		fluidColorCam.backgroundColor = new Color(0f, 0f, 0f, 0f);
		fluidColorCam.depth = 8f;
		gameObject = new GameObject("fluidRefractionCamera", typeof(Camera));
		gameObject.transform.parent = base.transform;
		gameObject.transform.position = Vector3.zero;
		fluidRefractionCam = gameObject.GetComponent<Camera>();
		fluidRefractionCam.CopyFrom(GetComponent<Camera>());
		fluidRefractionCam.GetComponent<Camera>().enabled = false;
		fluidRefractionCam.hideFlags = HideFlags.HideAndDontSave;
		fluidRefractionCam.depthTextureMode = DepthTextureMode.None;
		fluidRefractionCam.cullingMask = fluidLayerMask.value;
		fluidRefractionCam.clearFlags = CameraClearFlags.Color;
		fluidRefractionCam.backgroundColor = new Color(0f, 0f, 0f, 0f);
		fluidRefractionCam.depth = 9f;
		gameObject = new GameObject("forgroundCamera", typeof(Camera));
		gameObject.transform.parent = base.transform;
		gameObject.transform.position = Vector3.zero;
		forgroundCam = gameObject.GetComponent<Camera>();
		forgroundCam.CopyFrom(GetComponent<Camera>());
		forgroundCam.hideFlags = HideFlags.HideAndDontSave;
		forgroundCam.cullingMask = forgroundLayerMask.value;
		forgroundCam.clearFlags = CameraClearFlags.Nothing;
		forgroundCam.depth = 10f;
	}

	/// <summary>
	/// Last frame's temporary textures are released just before new ones are taken, so each pair
	/// stays valid through that frame's OnRenderImage.
	/// </summary>
	private void OnPreCull()
	{
		if (fluidColorRenderTexture)
		{
			RenderTexture.ReleaseTemporary(fluidColorRenderTexture);
			fluidColorRenderTexture = null;
		}
		if (fluidRefractionRenderTexture)
		{
			RenderTexture.ReleaseTemporary(fluidRefractionRenderTexture);
			fluidRefractionRenderTexture = null;
		}
		fluidColorRenderTexture = RenderTexture.GetTemporary(Screen.width, Screen.height, 1);
		fluidRefractionRenderTexture = RenderTexture.GetTemporary(Screen.width, Screen.height, 1);
		fluidColorCam.targetTexture = fluidColorRenderTexture;
		fluidColorCam.Render();
		// The refraction map is made global before the replacement render, so the refraction
		// shader can sample it; an empty replacement tag applies that shader to every visible
		// object.
		Shader.SetGlobalTexture("_GlobalMainTex", particleRefractionMap);
		fluidRefractionCam.targetTexture = fluidRefractionRenderTexture;
		fluidRefractionCam.RenderWithShader(particleRefractionShader, string.Empty);
	}

	/// <summary>
	/// Draws a full-screen quad in 0..1 orthographic space into whatever target is active, with
	/// texture coordinates covering the whole fluid colour texture.
	/// </summary>
	private void RenderFluidLayer()
	{
		Color color = new Color(1f, 1f, 1f, transparency);
		alphaMaterial.SetTexture("_MainTex", fluidColorRenderTexture);
		alphaMaterial.SetColor("_Color", color);
		GL.PushMatrix();
		alphaMaterial.SetPass(0);
		GL.LoadOrtho();
		GL.Begin(GL.QUADS);
		GL.Color(color);
		GL.TexCoord(new Vector3(0f, 1f, 0f));
		GL.Vertex3(0f, 1f, 0f);
		GL.TexCoord(new Vector3(1f, 1f, 0f));
		GL.Vertex3(1f, 1f, 0f);
		GL.TexCoord(new Vector3(1f, 0f, 0f));
		GL.Vertex3(1f, 0f, 0f);
		GL.TexCoord(new Vector3(0f, 0f, 0f));
		GL.Vertex3(0f, 0f, 0f);
		GL.End();
		GL.PopMatrix();
	}

	/// <summary>
	/// The refraction blit runs first and the colour overlay second, so the fluid colour sits on
	/// top of the distorted image.
	/// </summary>
	private void OnRenderImage(RenderTexture source, RenderTexture dest)
	{
		mat.SetTexture("_WaterMap", fluidRefractionRenderTexture);
		mat.SetFloat("_BumpAmt", strength);
		Color color = new Color(1f, 1f, 1f, transparency);
		mat.SetColor("_Color", color);
		Graphics.Blit(source, dest, mat);
		RenderFluidLayer();
	}
}
