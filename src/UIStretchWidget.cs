/*
 * Resizes and recentres a UIWidget to match a target rectangle taken relative to the parent
 * transform. Apply starts from the widget's current size and centre. It replaces the axes that
 * Style selects with the target's values, then writes the result back through SetRect using the
 * rectangle's minimum corner.
 */
using System;

using UnityEngine;
using UUID		= System.Guid;

[AddComponentMenu("ELBERO/UI/Stretching/Stretch Widget")]
[ExecuteInEditMode]
public class UIStretchWidget : AbstractStretchComponent
{
    UIWidget widget;

	
	/// <summary>
	/// Public entry point so other code can run the stretch on demand.
	/// </summary>
	public void ApplyStretch()
	{
		Apply();
	}

	/// <summary>
	/// UIStretchSlicedSpriteをベースに変更
	/// </summary>
    protected override void Apply()
    {
        Rect rect = new Rect();
        if (!GetTargetRect(out rect, this.transform.parent))
        {
            return;
        }

        // widgetが無かったら取る
        if (widget == null)
        {
            widget = this.GetComponent<UIWidget>();
        }

        Rect originalRect = new Rect();

        //インスペクタで設定された値を入れる

        originalRect.width = widget.width;
        originalRect.height = widget.height;
        originalRect.center = widget.cachedTransform.localPosition + widget.localCenter;


        //中央の幅・高さを計算する。
        //rectは目標のサイズ、originalRectはスクリプトをつけた時の大きさ

        Vector2 vec = originalRect.center;

        // BasedOnHeight gives a square of the target height, centred on the target. Other styles
        // copy only the selected axes. For example, Horizontal with a 200-wide target centred at x
        // 0 turns a 100-wide widget at (30, 10) into a 200-wide one at (0, 10).
        if (Style == UIStretch.Style.BasedOnHeight)
        {
            originalRect.height = rect.height;
            originalRect.width  = rect.height;

            vec = rect.center;
            
            
        }
        else
        {
            if (Style == UIStretch.Style.Both ||
                Style == UIStretch.Style.Horizontal)
            {
                vec.x = rect.center.x;

                originalRect.width = rect.width;
            }

            if (Style == UIStretch.Style.Both ||
                Style == UIStretch.Style.Vertical)
            {
                vec.y = rect.center.y;

                originalRect.height = rect.height;
            }
        }


        // The centre is assigned after the size, which keeps the new size and moves x and y so the
        // rectangle is centred on vec.
        originalRect.center = vec;

        //Widgetのサイズを合わせる
        if (widget != null)
            widget.SetRect(originalRect.x, originalRect.y, originalRect.width, originalRect.height);
    }
}
