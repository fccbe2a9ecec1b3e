/*
 * Sizes and positions a UISprite so that it fills a target rectangle, taken relative to the parent
 * and grown by per-side margins. Apply widens the rectangle first. It then writes the width or
 * height into the transform's local scale according to Style. Last, it shifts the local position
 * by the sprite's pivot offset, scaled to the new size.
 */
using System;

using UnityEngine;
using UUID		= System.Guid;

[ExecuteInEditMode]
[RequireComponent(typeof(UISprite))]
[AddComponentMenu("")]
[Obsolete("Use UIStretchWidget instead!")]
public class UIStretchSlicedSprite : AbstractStretchComponent
{
    /// <summary>
    /// Positive margins grow the target area past each edge and negative ones shrink it.
    /// </summary>
    public float marginTop;
    public float marginBottom;
    public float marginLeft;
    public float marginRight;

    UISprite sprite;


    protected override void Awake()
    {
        base.Awake();

        sprite = GetComponent<UISprite>();
    }

    protected override void Apply()
    {
        Rect rect = new Rect();
        if (!GetTargetRect(out rect, this.transform.parent))
        {
            return;
        }

        float width		= rect.width;
        float height	= rect.height;

        //中央の幅・高さを計算する。

        // 幅。
        rect.width  = width;
        // Example: x 10, width 100, marginLeft 5 and marginRight 3 give x 5 and width 108.
        rect.x		-= marginLeft;
        rect.width  += marginRight + marginLeft;
        width		= rect.width;

        // 高さ。
        rect.height = height;
        rect.y      -= marginTop;
        rect.height += marginTop + marginBottom;
        height		= rect.height;


        Transform cachedTransform = this.cachedTransform == null ? transform : this.cachedTransform;

        if (sprite == null)
        {
            sprite = GetComponent<UISprite>();
        }



        //横、縦のスケールを設定する
        Vector3 scale = cachedTransform.localScale;

        // BasedOnHeight puts the height on both axes, so the scale stays square.
        if (Style == UIStretch.Style.BasedOnHeight)
        {
            scale.x = height;
            scale.y = height;
        }
        else
        {
            if (Style == UIStretch.Style.Both ||
                Style == UIStretch.Style.Horizontal)
            {
                scale.x = width;
            }

            if (Style == UIStretch.Style.Both ||
                Style == UIStretch.Style.Vertical)
            {
                scale.y = height;
            }
        }

        //スケールの設定
        if (cachedTransform.localScale != scale)
        {
            cachedTransform.localScale = scale;
        }


        //基点の設定

        Vector3 pivotOffset;
        // One is subtracted from the y pivot before scaling. For example, pivotOffset (0.5, 0.5)
        // with scale (108, 50) gives (54, -25). That is subtracted from (rect.x, rect.y), and z is
        // kept.
        pivotOffset = new Vector3(sprite.pivotOffset.x * cachedTransform.localScale.x,
                                    (sprite.pivotOffset.y - 1) * cachedTransform.localScale.y);

        //左上を原点に持っていく
        cachedTransform.localPosition =
            new Vector3(rect.x, rect.y, cachedTransform.localPosition.z) - pivotOffset;
    }
}
