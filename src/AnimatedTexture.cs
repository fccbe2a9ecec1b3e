/*
 * Scrolls the shared material's texture offset by speed per second each frame, wrapping each axis
 * at the texture scale; every renderer sharing that material scrolls as well.
 */
using UnityEngine;

[AddComponentMenu("ELBERO/Animation/AnimatedTexture")]
public class AnimatedTexture : CachedMonoBehaviour
{
    public Vector2 speed;
    private Vector2 offset;
    private Renderer cachedRenderer;

    protected override void Awake()
    {
        base.Awake();

        cachedRenderer = GetComponent<Renderer>();
    }

    void Update()
    {
        offset += speed * Time.deltaTime;
		offset.x = offset.x % cachedRenderer.sharedMaterial.mainTextureScale.x;
        offset.y = offset.y % cachedRenderer.sharedMaterial.mainTextureScale.y;
        cachedRenderer.sharedMaterial.mainTextureOffset = offset;
    }
}
