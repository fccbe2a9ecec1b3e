using UnityEngine;

namespace elbeRo.Extensions
{
	public static class RectExtension
	{
		/// <summary>
		/// A corner of the rect on the local XY plane, going round: 0 bottom left, 1 top left, 2 top right,
		/// 3 bottom right (as RectTransform.GetLocalCorners). Other indices wrap.
		/// </summary>
		public static Vector3 GetLocalRectPoint(this Rect rect, int index)
		{
			switch (((index % 4) + 4) % 4)
			{
				case 0:
					return new Vector3(rect.xMin, rect.yMin, 0f);
				case 1:
					return new Vector3(rect.xMin, rect.yMax, 0f);
				case 2:
					return new Vector3(rect.xMax, rect.yMax, 0f);
				default:
					return new Vector3(rect.xMax, rect.yMin, 0f);
			}
		}

		/// <summary>
		/// The four corners (in GetLocalRectPoint's order) placed in the world by position, rotation and scale.
		/// </summary>
		public static Vector3[] GetWorldPoints(this Rect rect, Vector3 position, Quaternion rotation, Vector3 scale)
		{
			Matrix4x4 matrix = Matrix4x4.TRS(position, rotation, scale);
			var points = new Vector3[4];
			for (int i = 0; i < 4; i++)
			{
				points[i] = matrix.MultiplyPoint3x4(rect.GetLocalRectPoint(i));
			}

			return points;
		}
	}
}
