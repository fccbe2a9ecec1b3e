// Stands in for the Unity engine: AnimationCurve and Keyframe.
// Also WrapMode, which a curve's preWrapMode and postWrapMode take (and the game's sprite animations use).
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

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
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

		public AnimationCurve() { }

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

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

		public int length { get { return Keys.Length; } }

		public WrapMode preWrapMode
		{
			get { return m_PreInfinity; }
			set { m_PreInfinity = value; }
		}

		public WrapMode postWrapMode
		{
			get { return m_PostInfinity; }
			set { m_PostInfinity = value; }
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

		#region Keys

		/// <summary>Adds a key with flat tangents; -1 if a key already sits at that time.</summary>
		public int AddKey(float time, float value)
		{
			return AddKey(new Keyframe(time, value));
		}

		/// <summary>The index the key took, or -1 if a key already sits at its time.</summary>
		public int AddKey(Keyframe key)
		{
			var k = Keys;
			for (int i = 0; i < k.Length; i++)
				if (k[i].time == key.time)
					return -1;
			var list = new Keyframe[k.Length + 1];
			int index = 0;
			while (index < k.Length && k[index].time < key.time)
				index++;
			Array.Copy(k, 0, list, 0, index);
			list[index] = key;
			Array.Copy(k, index, list, index + 1, k.Length - index);
			m_Curve = list;
			return index;
		}

		/// <summary>Replaces the key at index; returns where it ends up once the keys are sorted again.</summary>
		public int MoveKey(int index, Keyframe key)
		{
			var k = Keys;
			if (index < 0 || index >= k.Length)
				throw new ArgumentException("Index out of bounds.");
			for (int i = 0; i < k.Length; i++)
				if (i != index && k[i].time == key.time)
					return index;
			var copy = (Keyframe[])k.Clone();
			copy[index] = key;
			SortKeys(copy);
			m_Curve = copy;
			return Array.IndexOf(copy, key);
		}

		#endregion

		#region Presets

		/// <summary>A straight line: both tangents are the slope between the two keys.</summary>
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}

		/// <summary>An S curve: flat tangents at both keys.</summary>
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
		}

		#endregion
	}
}
