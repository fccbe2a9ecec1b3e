// Stands in for the Unity engine: Ray.
using System;

namespace UnityEngine
{
	// The direction is always stored normalized, so its fields stay private behind properties.
	[Serializable]
	public struct Ray
	{
		private Vector3 m_Origin;
		private Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin => m_Origin;

		public Vector3 direction => m_Direction;

		public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;

		public override string ToString() => string.Format("Origin: {0}, Dir: {1}", m_Origin, m_Direction);
	}
}
