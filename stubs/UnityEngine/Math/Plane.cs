// Stands in for the Unity engine: Plane.
using System;
using System.Globalization;

namespace UnityEngine
{
	// Points p on the plane satisfy Dot(normal, p) + distance == 0.
	[Serializable]
	public struct Plane
	{
		public Vector3 normal;
		public float distance;

		public Plane(Vector3 inNormal, float d)
		{
			normal = inNormal.normalized;
			distance = d;
		}

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			normal = inNormal.normalized;
			distance = -Vector3.Dot(normal, inPoint);
		}

		// enter is the distance along the ray; false (with enter possibly negative) if the ray
		// points away from the plane, false with enter 0 if it runs parallel.
		public bool Raycast(Ray ray, out float enter)
		{
			float vdot = Vector3.Dot(ray.direction, normal);
			float ndot = -Vector3.Dot(ray.origin, normal) - distance;
			if (Mathf.Approximately(vdot, 0f))
			{
				enter = 0f;
				return false;
			}
			enter = ndot / vdot;
			return enter > 0f;
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(normal:({0:F1}, {1:F1}, {2:F1}), distance:{3:F1})", normal.x, normal.y, normal.z, distance);
	}
}
