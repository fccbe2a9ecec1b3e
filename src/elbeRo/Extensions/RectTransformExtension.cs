using UnityEngine;

namespace elbeRo.Extensions
{
	public static class RectTransformExtension
	{
		/// <summary>
		/// Where the screen point lies on the rect transform's plane, seen through the first camera that renders the
		/// rect transform's layer (GUIUtility.FindCameraForLayer). Without such a camera (an
		/// overlay canvas) screen and world coordinates are the same, and the point is moved onto the plane along z.
		/// </summary>
		public static Vector3 ScreenPointToWorldPoint(this RectTransform rectTransform, Vector2 screenPoint)
		{
			Camera camera = elbeRo.UI.GUIUtility.FindCameraForLayer(rectTransform.gameObject.layer);
			Ray ray = camera != null
				? camera.ScreenPointToRay(screenPoint)
				: new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward);

			Plane plane = new Plane(rectTransform.rotation * Vector3.back, rectTransform.position);
			float distance;
			// A plane seen edge-on is never met; the ray's start is the best there is then.
			if (!plane.Raycast(ray, out distance) && distance == 0f)
			{
				return ray.origin;
			}

			return ray.GetPoint(distance);
		}

		/// <summary>
		/// As ScreenPointToWorldPoint, for a point of the same camera's viewport: (0, 0) bottom left, (1, 1) top right.
		/// </summary>
		public static Vector3 ViewportPointToWorldPoint(this RectTransform rectTransform, Vector2 viewportPoint)
		{
			Camera camera = elbeRo.UI.GUIUtility.FindCameraForLayer(rectTransform.gameObject.layer);
			Vector2 screenPoint = camera != null
				? (Vector2)camera.ViewportToScreenPoint(viewportPoint)
				: new Vector2(viewportPoint.x * Screen.width, viewportPoint.y * Screen.height);

			return rectTransform.ScreenPointToWorldPoint(screenPoint);
		}
	}
}
