/*
 * Sets the attached CircleCollider2D's radius and offset from the rectangle GetTargetRect returns,
 * choosing which side to use from the inherited Style.
 */
using UnityEngine;

namespace elbeRo
{
    [RequireComponent(typeof(CircleCollider2D))]
    [AddComponentMenu("ELBERO/UI/Stretch CircleCollider2D")]
    public class UIStretchCircleCollider2D : AbstractStretchComponent
    {
        private CircleCollider2D circleCollider2D;

        protected override void Awake()
        {
            circleCollider2D = GetComponent<CircleCollider2D>();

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

            // Looked up here when Awake has not cached it, in any mode.
            if (circleCollider2D == null)
            {
                circleCollider2D = GetComponent<CircleCollider2D>();
            }

            float radius = circleCollider2D.radius;
            Vector2 offset = circleCollider2D.offset;

            float width = r.width;
            float height = r.height;

            // Styles not listed here fall through the switch and leave the radius and offset as
            // they were.
            switch (Style)
            {
                case UIStretch.Style.BasedOnHeight:
                    radius = height*0.5f;

                    offset.x = r.center.x;
                    offset.y = r.center.y;
                    break;
                // Horizontal and Vertical take the radius from one side and move the offset only
                // on that axis. BasedOnHeight uses the height like Vertical but recenters both
                // axes.
                case UIStretch.Style.Horizontal:
                    radius = width*0.5f;

                    offset.x = r.center.x;
                    break;
                case UIStretch.Style.Vertical:
                    radius = height*0.5f;

                    offset.y = r.center.y;
                    break;
                case UIStretch.Style.Both:
                    // Both takes the longer side so the circle spans it: a 300 by 100 rect gives a
                    // radius of 150.
                    radius = Mathf.Max(height, width)*0.5f;

                    offset.y = r.center.y;
                    offset.x = r.center.x;
                    break;
            }

            circleCollider2D.radius = radius;

            circleCollider2D.offset = offset;
        }
    }
}
