// Stands in for the Unity engine: the UI's Canvas, CanvasGroup, RectTransformUtility and Sprite. Nothing is
// drawn; a CanvasGroup tells the UI components below it when it changes, and the screen-to-rectangle maths is real.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		internal Canvas() { }

		public string sortingLayerName { get; } = "Default";

		public int sortingOrder { get; }
	}

	/// <summary>
	/// Fades, locks and hides from raycasts the UI below it; changing it sends OnCanvasGroupChanged to every
	/// UIBehaviour on its object and below, inactive ones included, so their cached state follows.
	/// </summary>
	public sealed class CanvasGroup : Component
	{
		float m_Alpha = 1f;
		bool m_Interactable = true;
		bool m_BlocksRaycasts = true;
		bool m_IgnoreParentGroups;

		internal CanvasGroup() { }

		public float alpha
		{
			get { return m_Alpha; }
			set { Set(ref m_Alpha, value); }
		}

		public bool interactable
		{
			get { return m_Interactable; }
			set { Set(ref m_Interactable, value); }
		}

		public bool blocksRaycasts
		{
			get { return m_BlocksRaycasts; }
			set { Set(ref m_BlocksRaycasts, value); }
		}

		public bool ignoreParentGroups
		{
			get { return m_IgnoreParentGroups; }
		}

		void Set<T>(ref T field, T value)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
				return;
			field = value;
			if (gameObject == null)
				return;
			foreach (var behaviour in gameObject.GetComponentsInChildren<UIBehaviour>(true))
				if (behaviour != null)
					Messages.Invoke(behaviour, "OnCanvasGroupChanged");
		}

		/// <summary>Whether the groups from the object up to the root (or to one that ignores its parents) let raycasts through.</summary>
		internal static bool AllowsRaycasts(Transform transform)
		{
			for (var t = transform; t != null; t = t.parent)
			{
				bool stop = false;
				foreach (var group in t.GetComponents<CanvasGroup>())
				{
					if (!group.blocksRaycasts)
						return false;
					if (group.ignoreParentGroups)
						stop = true;
				}
				if (stop)
					break;
			}
			return true;
		}
	}

	public sealed class RectTransformUtility
	{
		RectTransformUtility() { }

		/// <summary>The ray through a screen point: the camera's, or straight into the screen for an overlay canvas (no camera).</summary>
		static Ray ScreenPointToRay(Camera cam, Vector2 screenPos)
		{
			if (cam != null)
				return cam.ScreenPointToRay(screenPos);
			return new Ray(new Vector3(screenPos.x, screenPos.y, -100f), Vector3.forward);
		}

		/// <summary>Where the ray through the screen point meets the rectangle's plane; false if it does not.</summary>
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = Vector2.zero;
			var ray = ScreenPointToRay(cam, screenPoint);
			var plane = new Plane(rect.rotation * Vector3.back, rect.position);
			float distance;
			if (!plane.Raycast(ray, out distance))
				return false;
			worldPoint = ray.GetPoint(distance);
			return true;
		}
	}

	/// <summary>A sprite: a rectangle of a texture and its nine-slice border. A missing one is a blank 1×1 placeholder.</summary>
	public sealed class Sprite : Object
	{
		Texture2D m_Texture;
		Rect m_Rect;
		Vector4 m_Border;

		internal Sprite()
		{
			m_Texture = new Texture2D(1, 1);
			m_Rect = new Rect(0f, 0f, 1f, 1f);
			m_Border = Vector4.zero;
		}

		public Texture2D texture { get { return m_Texture; } }

		public Rect rect { get { return m_Rect; } }

		public Vector4 border { get { return m_Border; } }
	}
}
