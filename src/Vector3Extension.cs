/*
 * Swizzle and per-axis scaling helpers for vectors, path utilities, and conversions of a world
 * position into screen space, viewport space or a RectTransform's plane. The conversions use the
 * camera returned by elbeRo.UI.GUIUtility.FindCameraForLayer for the given layer.
 */
using UnityEngine;

using elbeRo.UI;
using elbeRo.Extensions;

public static class Vector3Extension
{
	public static Vector3 ToVector3(this Vector2 v)
	{
		// Lays a 2D point on the XZ plane. Example: (3, 4) becomes (3, 0, 4).
		return new Vector3(v.x, 0f, v.y);
	}

	public static Vector3 ScaleBy(this Vector3 v, Vector3 s)
	{
		return new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
	}

	public static Vector3 ScaleBy(this Vector3 v, float x, float y, float z)
	{
		return new Vector3(v.x * x, v.y * y, v.z * z);
	}

	public static Vector2 xy(this Vector3 v)
	{
		return new Vector2(v.x, v.y);
	}
	
	public static Vector2 xz(this Vector3 v)
	{
		return new Vector2(v.x, v.z);
	}
	
	public static Vector2 yz(this Vector3 v)
	{
		return new Vector2(v.y, v.z);
	}
	
	public static Vector2 yx(this Vector3 v)
	{
		return new Vector2(v.y, v.x);
	}
	
	public static Vector2 zx(this Vector3 v)
	{
		return new Vector2(v.z, v.x);
	}
	
	public static Vector2 zy(this Vector3 v)
	{
		return new Vector2(v.z, v.y);
	}

	/// <summary>
	/// The underscore marks the component that is zeroed. Example: (1, 2, 3)._yz() gives (0, 2, 3).
	/// </summary>
	public static Vector3 _yz(this Vector3 v)
	{
		return new Vector3(0f, v.y, v.z);
	}

	public static Vector3 x_z(this Vector3 v)
	{
		return new Vector3(v.x, 0f, v.z);
	}

	public static Vector3 xy_(this Vector3 v)
	{
		return new Vector3(v.x, v.y, 0f);
	}
	
	public static Vector3[] Transform(this Vector3[] array, Matrix4x4 matrix)
	{
		// Works on a copy, so the input array is left unchanged. MultiplyVector ignores the
		// matrix's translation, so points are rotated and scaled but not moved.
		Vector3[] toReturn = System.Linq.Enumerable.ToArray(array);
		int i = 0, count = toReturn.Length;
		for(; i < count; i++)
		{
			toReturn[i] = matrix.MultiplyVector(array[i]);
		}
		return toReturn;
	}

	public static float GetLength(this Vector3[] path)
	{
		float toReturn = 0f;

		// Sums segment lengths from the second point on, so 0 or 1 points give 0. Example:
		// (0,0,0), (3,4,0), (3,4,2) gives 5 + 2 = 7.
		int i=1, count = path.Length;
		for(;i<count;i++)
		{
			toReturn += Vector3.Distance(path[i-1], path[i]);
		}

		return toReturn;
	}

	public static Vector2 Clamp(this Vector2 v, Rect rect)
	{
		// Example: with rect (0, 0, 10, 10), the point (12, -3) becomes (10, 0).
		return new Vector2( Mathf.Max( Mathf.Min(v.x, rect.xMax), rect.xMin), Mathf.Max( Mathf.Min(v.y, rect.yMax), rect.yMin) );
	}

	public static Vector3 WorldToScreenPoint(this Vector3 worldPosition, int layer)
	{
		// Uses whichever camera elbeRo.UI.GUIUtility.FindCameraForLayer returns for the layer.
		Camera c = elbeRo.UI.GUIUtility.FindCameraForLayer(layer);
		
		// Expects the layer to resolve to a camera, since the result is used directly.
		return c.WorldToScreenPoint(worldPosition);
	}
	
	public static Vector3 WorldToViewportPoint(this Vector3 worldPosition, int layer)
	{
		Camera c = elbeRo.UI.GUIUtility.FindCameraForLayer(layer);
		
		return c.WorldToViewportPoint(worldPosition);
	}
	
	public static Vector3 WorldToPointOnRectTransform(this Vector3 worldPosition, int layer, RectTransform rectTransform)
	{
		Camera c = elbeRo.UI.GUIUtility.FindCameraForLayer(layer);
		
		Vector3 worldToScreenPoint = worldPosition.WorldToScreenPoint(layer);
		
		Vector3 screenPointToWorldPoint = rectTransform.ScreenPointToWorldPoint(worldToScreenPoint);
		// Depth is forced to the rect's own z, so the point lies on its plane.
		screenPointToWorldPoint.z = rectTransform.position.z;
		
		return screenPointToWorldPoint;
	}

}
