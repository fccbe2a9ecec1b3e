// Stands in for the Unity engine: AnimationCurve and Keyframe.
// Also WrapMode, which a curve's two wrap modes take (and the game's sprite animations use).
// Evaluate interpolates between keys with Unity's cubic Hermite form from the keys' tangents.
using System;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;
	}

	[Serializable]
	public sealed class AnimationCurve
	{
		// Unity's own serialized names for the keys and the two wrap modes.
		[SerializeField]
		Keyframe[] m_Curve = new Keyframe[0];
		[SerializeField]
		WrapMode m_PreInfinity = WrapMode.ClampForever;
		[SerializeField]
		WrapMode m_PostInfinity = WrapMode.ClampForever;

		/// <summary>A copy of the keys, sorted by time; setting it copies and sorts the given keys.</summary>
		public Keyframe[] keys
		{
			get { return (Keyframe[])Keys.Clone(); }
			set
			{
				var copy = value != null ? (Keyframe[])value.Clone() : new Keyframe[0];
				SortKeys(copy);
				m_Curve = copy;
			}
		}

		Keyframe[] Keys
		{
			get
			{
				if (m_Curve == null)
					m_Curve = new Keyframe[0];
				return m_Curve;
			}
		}

		static void SortKeys(Keyframe[] keys)
		{
			// Stable, so keys at equal times keep their order.
			for (int i = 1; i < keys.Length; i++)
			{
				var key = keys[i];
				int j = i - 1;
				while (j >= 0 && keys[j].time > key.time)
				{
					keys[j + 1] = keys[j];
					j--;
				}
				keys[j + 1] = key;
			}
		}

		#region Evaluate

		public float Evaluate(float time)
		{
			var k = Keys;
			if (k.Length == 0)
				return 0f;
			if (k.Length == 1)
				return k[0].value;

			float start = k[0].time;
			float end = k[k.Length - 1].time;
			float span = end - start;
			if (time < start)
			{
				if (span <= 0f)
					return k[0].value;
				time = Wrap(m_PreInfinity, time, start, span);
			}
			else if (time > end)
			{
				if (span <= 0f)
					return k[k.Length - 1].value;
				time = Wrap(m_PostInfinity, time, start, span);
			}

			if (time <= start)
				return k[0].value;
			if (time >= end)
				return k[k.Length - 1].value;

			int i = 1;
			while (i < k.Length - 1 && k[i].time < time)
				i++;
			return Hermite(k[i - 1], k[i], time);
		}

		static float Wrap(WrapMode mode, float time, float start, float span)
		{
			switch (mode)
			{
				case WrapMode.Loop:
					return start + Mathf.Repeat(time - start, span);
				case WrapMode.PingPong:
					return start + Mathf.PingPong(time - start, span);
				default:
					return Mathf.Clamp(time, start, start + span);
			}
		}

		/// <summary>The cubic Hermite segment between two keys; an infinite tangent makes it a step.</summary>
		static float Hermite(Keyframe a, Keyframe b, float time)
		{
			float dt = b.time - a.time;
			if (dt <= 0f)
				return b.value;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent))
				return a.value;

			float t = (time - a.time) / dt;
			float t2 = t * t;
			float t3 = t2 * t;
			float m0 = a.outTangent * dt;
			float m1 = b.inTangent * dt;
			return (2f * t3 - 3f * t2 + 1f) * a.value
				+ (t3 - 2f * t2 + t) * m0
				+ (t3 - t2) * m1
				+ (-2f * t3 + 3f * t2) * b.value;
		}

		#endregion
	}
}
