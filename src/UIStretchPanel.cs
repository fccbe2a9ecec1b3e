/*
 * Fits the attached UIPanel's base clip region to the rectangle from GetTargetRect, following the
 * inherited Style. The region's x and y hold the center, and its z and w hold the size.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UIPanel))]
[AddComponentMenu("ELBERO/UI/UIStretchPanel")]
public class UIStretchPanel : AbstractStretchComponent
{
    private UIPanel panel;

    protected override void Awake()
    {
        panel = GetComponent<UIPanel>();
        base.Awake();
    }

    protected override void Apply()
    {
        Rect r;

        if (!GetTargetRect(out r))
        {
            return;
        }

        // The region is read first and rebuilt whole at the end, so axes the style does not touch
        // keep their current values.
        Vector4 region = panel.baseClipRegion;

        Vector2 size = new Vector2(region.z, region.w);
        Vector2 position = new Vector2(region.x, region.y);

        float width = r.width;
        float height = r.height;

        // BasedOnHeight gives a square clip of height by height centered on the rect. A style not
        // matched below leaves the region as it was.
        if (Style == UIStretch.Style.BasedOnHeight)
        {
            size.x = height;
            size.y = height;

            position.x = r.center.x;
            position.y = r.center.y;
        }
        else
        {
            if (Style == UIStretch.Style.Both || Style == UIStretch.Style.Horizontal)
            {
                size.x = width;
                position.x = r.center.x;
            }
            if (Style == UIStretch.Style.Both || Style == UIStretch.Style.Vertical)
            {
                size.y = height;
                position.y = r.center.y;
            }
        }

        panel.baseClipRegion = new Vector4(position.x, position.y, size.x, size.y);
    }
}
