/*
 * Resizes and recenters the attached BoxCollider to the rectangle that GetTargetRect reports,
 * following the inherited Style. The z size and z center are carried over unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[AddComponentMenu("ELBERO/UI/UIStretchBoxCollider")]
public class UIStretchBoxCollider : AbstractStretchComponent
{
    private UnityEngine.BoxCollider boxCollider;

    protected override void Awake()
    {
        // Fetched as a Collider and cast, and assigned before base.Awake so the field is already
        // set for whatever the base class does there.
        boxCollider = (BoxCollider)GetComponent<Collider>();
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

        Vector3 size = this.boxCollider.size;
        Vector3 center = this.boxCollider.center;
        float width = r.width;
        float height = r.height;

        // BasedOnHeight makes a square from the height: a 200 by 50 rect gives a size of 50 by 50,
        // centered on the rect's center.
        if (Style == UIStretch.Style.BasedOnHeight)
        {
            size.x = height;
            size.y = height;

            center.x = r.center.x;
            center.y = r.center.y;
        }
        else
        {
            if (Style == UIStretch.Style.Both || Style == UIStretch.Style.Horizontal)
            {
                size.x = width;
                center.x = r.center.x;
            }
            if (Style == UIStretch.Style.Both || Style == UIStretch.Style.Vertical)
            {
                size.y = height;
                center.y = r.center.y;
            }
        }
        
        boxCollider.size = size;
        boxCollider.center = center;
    }
}
