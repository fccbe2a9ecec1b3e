/*
 * Renders the surroundings of a camera into a cubemap render texture and binds it to the "_Cube"
 * slot of each listed renderer's material. The static cubemap is used before that and whenever the
 * component is disabled. Start applies the static cubemap and, with runOnlyOnce, renders a single
 * time. Otherwise Update renders every frame while both the global realtime-reflection setting and
 * the local flag are on. UpdateReflection creates the texture and camera on its first call and
 * rebuilds the texture when the wanted size changes. OnEnable and OnDisable swap the materials
 * between the live and the static texture.
 */
using elbeRo.StaticHelper;
using UnityEngine;
using elbeRo.Rendering;

public class GenerateReflectionCubemap : CachedMonoBehaviour
{
    [SerializeField]
    private bool useRealtimeReflection = false;

    [SerializeField]
    private Texture staticCubemap;

    [SerializeField]
    private Renderer[] renderers;
    /// <summary>
    /// A value of 0 or less means the size is taken from
    /// GameQualitySettings.realtimeReflectionQuality.
    /// </summary>
    [SerializeField]
    private int textureSize = 128;

    /// <summary>
    /// Not serialized and not assigned anywhere else in this class.
    /// </summary>
    private bool useMipmaps = true;

    [SerializeField]
    private LayerMask mask = -1;

    [SerializeField]
    private CameraClearFlags clearFlags;

    [SerializeField]
    private Color clearColor;

    [SerializeField]
    private float nearClipPlane = 0.1f;

    [SerializeField]
    private float farClipPlane = 1000f;

    [SerializeField]
    private Material skyBox = null;

    /// <summary>
    /// When true, the only render happens in Start, and Update skips rendering.
    /// </summary>
    [SerializeField]
    private bool runOnlyOnce = false;

    [SerializeField]
    private Transform target = null;

    [SerializeField]
    private RenderingPath renderingPath;

    public Camera CubeMapCamera
    {
        get
        {
            return cubemapCamera;
        }
    }

    protected void Start()
    {
        for (int i = 0, n = renderers.Length; i < n; i++)
        {
            // Accessing renderer.material gives each renderer its own material instance, so
            // binding here does not touch the shared material.
            renderers[i].material.SetTexture("_Cube", staticCubemap);
        }

        if(runOnlyOnce)
        {
            UpdateReflection();
        }
    }

    void OnEnable()
    {
        // The render texture exists only after UpdateReflection has run. Before that, enabling
        // leaves the materials as they are.
        if (renderTexture)
        {
            for (int i = 0, n = renderers.Length; i < n; i++)
            {
                if (renderers[i])
                {
                    renderers[i].material.SetTexture("_Cube", renderTexture);
                }
            }
        }
    }

    void OnDisable()
    {
        for (int i = 0, n = renderers.Length; i < n; i++)
        {
            if (renderers[i])
            {
                renderers[i].material.SetTexture("_Cube", staticCubemap);
            }
        }
    }

    void Update()
    {
        if (GameQualitySettings.realtimeReflection && useRealtimeReflection && !runOnlyOnce)
        {
            UpdateReflection();
        }
    }


    private Camera cubemapCamera;
    private RenderTexture renderTexture;
    private int currentTextureSize;

    public void UpdateReflection()
    {
        if (!SystemInfo.supportsRenderTextures)
            return;

        // For example, with textureSize 0 and the quality setting changed from 128 to 256,
        // currentTextureSize 128 differs from 256, so the texture is destroyed and rebuilt at 256.
        if (renderTexture && (textureSize > 0 ? textureSize : GameQualitySettings.realtimeReflectionQuality) != currentTextureSize)
        {
            Destroy(renderTexture);
            renderTexture = null;
        }

        if (!renderTexture)
        {
            currentTextureSize = textureSize > 0 ? textureSize : GameQualitySettings.realtimeReflectionQuality;

            renderTexture = new RenderTexture(currentTextureSize, currentTextureSize, 16);
            renderTexture.isPowerOfTwo = true;
            renderTexture.isCubemap = true;
            renderTexture.useMipMap = useMipmaps;
            renderTexture.filterMode = FilterMode.Trilinear;
            renderTexture.anisoLevel = 9;
            renderTexture.Create();

            // The materials are rebound after every rebuild because the previous texture was
            // destroyed.
            for (int i = 0, n = renderers.Length; i < n; i++)
            {
                renderers[i].material.SetTexture("_Cube", renderTexture);
            }
        }
        
        // The camera is built once. The clip, mask, clear and path values are copied only at that
        // moment. It stays disabled so that it renders only through RenderToCubemap.
        if (!cubemapCamera)
        {
            var go = new GameObject("CubemapCamera", typeof(Camera));
            // The camera follows the target, or this object if none is set, as its child.
            go.transform.parent = target ? target : transform;
            go.transform.position = go.transform.parent.position;
            go.transform.rotation = go.transform.parent.rotation;
            cubemapCamera = go.GetComponent<Camera>();
            cubemapCamera.nearClipPlane = nearClipPlane;
            cubemapCamera.farClipPlane = farClipPlane;
            cubemapCamera.enabled = false;
            cubemapCamera.cullingMask = mask;
            cubemapCamera.clearFlags = clearFlags;
            cubemapCamera.backgroundColor = clearColor;
            cubemapCamera.renderingPath = renderingPath;

            // A Skybox component is added only when the clear flags ask for a skybox.
            if (clearFlags == CameraClearFlags.Skybox)
            {
                var skybox = go.AddComponent<Skybox>();
                skybox.material = skyBox;
            }
        }

        cubemapCamera.RenderToCubemap(renderTexture);
    }
}
