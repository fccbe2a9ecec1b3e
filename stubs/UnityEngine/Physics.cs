// Stands in for the Unity engine: colliders and raycasts. Nothing is simulated; a ray is tested
// against each enabled collider's world bounds (around a BoxCollider's box or a SphereCollider's sphere, from its
// transform), which is what touches and clicks on world objects need.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider colliderValue;

		public Vector3 point { get; set; }
		public float distance { get; set; }

		public Collider collider { get { return colliderValue; } }

		public Rigidbody rigidbody { get { return colliderValue != null ? colliderValue.attachedRigidbody : null; } }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		/// <summary>The world-space box around the collider; a plain Collider has no extent.</summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>The rigidbody on this object or a parent, or null.</summary>
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		/// <summary>This collider alone against the ray; a ray that starts inside it does not hit, as in Unity.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			if (!enabled || !gameObject.activeInHierarchy)
				return false;
			float distance;
			if (!IntersectBounds(bounds, ray, out distance, out _) || distance > maxDistance)
				return false;
			hitInfo = new RaycastHit { colliderValue = this, distance = distance, point = ray.GetPoint(distance) };
			return true;
		}

		/// <summary>The slab test: where the ray enters the box, and the face's outward normal.</summary>
		internal static bool IntersectBounds(Bounds box, Ray ray, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			var min = box.min;
			var max = box.max;
			float[] mins = { min.x, min.y, min.z };
			float[] maxs = { max.x, max.y, max.z };
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			int nearAxis = -1;
			float nearSign = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(direction[i]) < 1e-8f)
				{
					if (origin[i] < mins[i] || origin[i] > maxs[i])
						return false;
					continue;
				}
				float enter = (mins[i] - origin[i]) / direction[i];
				float exit = (maxs[i] - origin[i]) / direction[i];
				// Entering through the min face means the face looks down the axis.
				float sign = -1f;
				if (enter > exit)
				{
					float swap = enter;
					enter = exit;
					exit = swap;
					sign = 1f;
				}
				if (enter > near)
				{
					near = enter;
					nearAxis = i;
					nearSign = sign;
				}
				if (exit < far)
					far = exit;
				if (near > far)
					return false;
			}
			if (near < 0f || nearAxis < 0)
				return false;
			distance = near;
			normal = new Vector3(nearAxis == 0 ? nearSign : 0f, nearAxis == 1 ? nearSign : 0f, nearAxis == 2 ? nearSign : 0f);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;

		/// <summary>The box's eight corners through the transform, boxed again in world axes.</summary>
		public override Bounds bounds
		{
			get
			{
				var half = size * 0.5f;
				var result = new Bounds(transform.TransformPoint(center - half), Vector3.zero);
				for (int i = 1; i < 8; i++)
				{
					var corner = new Vector3((i & 1) != 0 ? half.x : -half.x, (i & 2) != 0 ? half.y : -half.y, (i & 4) != 0 ? half.z : -half.z);
					result.Encapsulate(transform.TransformPoint(center + corner));
				}
				return result;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public float radius { get; set; } = 0.5f;

		/// <summary>The radius scales with the largest axis of the transform's scale, as in Unity.</summary>
		public override Bounds bounds
		{
			get
			{
				var scale = transform.lossyScale;
				float worldRadius = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
				return new Bounds(transform.TransformPoint(center), Vector3.one * (worldRadius * 2f));
			}
		}
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		/// <summary>Every enabled collider of an active object on a layer of the mask that the ray hits, in no particular order.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit>();
			foreach (var collider in Object.FindObjectsOfType<Collider>())
			{
				if ((layerMask & (1 << collider.gameObject.layer)) == 0)
					continue;
				RaycastHit hit;
				if (collider.Raycast(ray, out hit, maxDistance))
					hits.Add(hit);
			}
			return hits.ToArray();
		}

		/// <summary>The nearest collider a sphere swept along the ray touches: the ray against each collider's bounds grown by the radius.</summary>
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default(RaycastHit);
			foreach (var collider in Object.FindObjectsOfType<Collider>())
			{
				var bounds = collider.bounds;
				bounds.extents += Vector3.one * radius;
				float distance;
				Vector3 normal;
				if (collider.enabled && (layerMask & (1 << collider.gameObject.layer)) != 0 && Collider.IntersectBounds(bounds, ray, out distance, out normal)
					&& distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
					hitInfo = new RaycastHit { colliderValue = collider, distance = distance, point = ray.GetPoint(distance) - normal * radius };
			}
			return hitInfo.collider != null;
		}
	}
}
