/*
 * Stretches the attached BoxCollider2D over the rectangle from GetTargetRect according to the
 * inherited Style. The rect's center is written into the collider's offset, and its width or
 * height into the size.
 */
using UnityEngine;

namespace elbeRo
{
    [RequireComponent(typeof(BoxCollider2D))]
    [AddComponentMenu("ELBERO/UI/Stretch BoxCollider2D")]
    public class UIStretchBoxCollider2D : AbstractStretchComponent
    {
        private BoxCollider2D boxCollider;

        protected override void Awake()
        {
            boxCollider = GetComponent<BoxCollider2D>();

            base.Awake();
        }

        [ContextMenu("Apply")]
        protected override void Apply()
        {
            Rect r;

            if (!GetTargetRect(out r))
            {
                return;
            }

            // Outside play mode the cached reference can be missing, so it is looked up again
            // before use.
            if (!Application.isPlaying)
            {
                if (!boxCollider)
                {
                    boxCollider = GetComponent<BoxCollider2D>();
                }
            }

            if (!boxCollider)
            {
                Debug.LogError("There is not BoxCollider2D component on this game object.", this);
            }

            // Starting from the current size and offset means an axis the style does not cover
            // keeps its old value. For example, Horizontal on a 120 by 40 rect sets only size.x to
            // 120 and offset.x to the rect's center x.
            Vector2 size = boxCollider.size;
            Vector2 offset = boxCollider.offset;

            float width = r.width;
            float height = r.height;

            // BasedOnHeight uses the height for both sides, which gives a square centered on the
            // rect.
            if (Style == UIStretch.Style.BasedOnHeight)
            {
                size.x = height;
                size.y = height;

                offset.x = r.center.x;
                offset.y = r.center.y;
            }
            else
            {
                if (Style == UIStretch.Style.Both || Style == UIStretch.Style.Horizontal)
                {
                    size.x = width;
                    offset.x = r.center.x;
                }
                if (Style == UIStretch.Style.Both || Style == UIStretch.Style.Vertical)
                {
                    size.y = height;
                    offset.y = r.center.y;
                }
            }

            boxCollider.size = size;
            boxCollider.offset = offset;
        }
    }
}
