// Stands in for the Unity engine: Camera. Nothing is drawn; its projection (perspective from fieldOfView, or
// orthographic from orthographicSize) maps world, viewport and screen points from its transform and
// Screen.width/height, as Unity's does.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public sealed partial class Camera : Behaviour
	{
		/// <summary>The vertical field of view in degrees.</summary>
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		/// <summary>Half the vertical size of the view in world units, when orthographic.</summary>
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		/// <summary>The part of the screen drawn to, in viewport coordinates.</summary>
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		/// <summary>The first enabled camera tagged "MainCamera", or null.</summary>
		public static Camera main
		{
			get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
		}

		/// <summary>The enabled cameras of active objects, by depth.</summary>
		public static Camera[] allCameras
		{
			get { return FindObjectsOfType<Camera>().Where(c => c.enabled).OrderBy(c => c.depth).ToArray(); }
		}

		public Rect pixelRect
		{
			get
			{
				var r = rect;
				return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height);
			}
		}

		public int pixelWidth { get { return Mathf.RoundToInt(pixelRect.width); } }
		public int pixelHeight { get { return Mathf.RoundToInt(pixelRect.height); } }

		/// <summary>Width over height of the pixel rectangle.</summary>
		public float aspect
		{
			get
			{
				var r = pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
		}

		/// <summary>Takes over the other camera's settings and its transform's place.</summary>
		public void CopyFrom(Camera other)
		{
			fieldOfView = other.fieldOfView;
			orthographic = other.orthographic;
			orthographicSize = other.orthographicSize;
			nearClipPlane = other.nearClipPlane;
			farClipPlane = other.farClipPlane;
			depth = other.depth;
			cullingMask = other.cullingMask;
			clearFlags = other.clearFlags;
			backgroundColor = other.backgroundColor;
			rect = other.rect;
			targetTexture = other.targetTexture;
			depthTextureMode = other.depthTextureMode;
			renderingPath = other.renderingPath;
			transform.position = other.transform.position;
			transform.rotation = other.transform.rotation;
		}

		#region Projection

		/// <summary>Half the view's height at the given distance in front of the camera.</summary>
		float HalfHeightAt(float distance)
		{
			return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
		}

		/// <summary>A viewport point (z: the distance in front of the camera) in the camera's own space.</summary>
		Vector3 ViewportToCameraSpace(Vector3 position)
		{
			float halfHeight = HalfHeightAt(position.z);
			return new Vector3((position.x * 2f - 1f) * halfHeight * aspect, (position.y * 2f - 1f) * halfHeight, position.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * ViewportToCameraSpace(position);
		}

		/// <summary>x and y from 0 to 1 across the camera's rectangle; z is the distance in front of the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = HalfHeightAt(local.z);
			return new Vector3((local.x / (halfHeight * aspect) + 1f) * 0.5f, (local.y / halfHeight + 1f) * 0.5f, local.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			var r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			var r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }

		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

		/// <summary>A ray from the near plane through the viewport point.</summary>
		public Ray ViewportPointToRay(Vector3 position)
		{
			var origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			var direction = orthographic ? transform.forward : (origin - transform.position).normalized;
			return new Ray(origin, direction);
		}

		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

		#endregion
	}
}
