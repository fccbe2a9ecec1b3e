using UnityEngine;

public static class RaycastHitExtension
{
	/// <summary>
	/// The hit nearest to the ray's origin; an empty hit (no collider) when there is none.
	/// </summary>
	public static RaycastHit ClosestHit(this RaycastHit[] hits)
	{
		RaycastHit closest = default(RaycastHit);
		float closestDistance = float.PositiveInfinity;
		for (int i = 0; i < hits.Length; i++)
		{
			if (hits[i].distance < closestDistance)
			{
				closest = hits[i];
				closestDistance = hits[i].distance;
			}
		}

		return closest;
	}
}
