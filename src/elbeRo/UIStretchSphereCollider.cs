/*
 * Fits a SphereCollider to a target rectangle, setting its radius and centre according to Style.
 * The centre's z and any value the style does not touch are kept.
 */
using System;

using UE		= UnityEngine;
using UnityEngine;
using UUID		= System.Guid;

namespace elbeRo
{
	[RequireComponent(typeof(SphereCollider))]
    [AddComponentMenu("ELBERO/UI/Stretch SphereCollider")]

	public class UIStretchSphereCollider : AbstractStretchComponent
	{
		SphereCollider			sphereCollider;
	
	
		protected override void Awake()
		{
			sphereCollider		= GetComponent<SphereCollider>();
			
			base.Awake();
		}
		
		[ContextMenu("Apply")]
		protected override void Apply()
		{
			Rect rect = new Rect();
			if (!GetTargetRect(out rect))
			{
				return;
			}
			
			if (sphereCollider == null)
			{
				sphereCollider	= GetComponent<SphereCollider>();
			}
			
			float radius		= sphereCollider.radius;
			Vector3 center		= sphereCollider.center;
			float width		    = rect.width;
			float height		= rect.height;
			
			// Style values not listed leave the radius and centre as they were.
			switch (Style)
			{
				case UIStretch.Style.BasedOnHeight:
					radius          = height * 0.5f;
					center.x        = rect.center.x;
					center.y        = rect.center.y;
					break;
				case UIStretch.Style.Horizontal:
					radius		= width * 0.5f;
					center.x	= rect.center.x;
					break;
				case UIStretch.Style.Vertical:
					radius		= height * 0.5f;
					center.y	= rect.center.y;
					break;
				case UIStretch.Style.Both:
					// Both uses the larger side so the sphere spans it; for example, 200 by 80
					// gives a radius of 100.
					radius      = Mathf.Max(height, width) * 0.5f;
					center.y	= rect.center.y;
					center.x	= rect.center.x;
					break;
			}
		
			sphereCollider.radius   = radius;
			sphereCollider.center   = center;
		}
	}
}
