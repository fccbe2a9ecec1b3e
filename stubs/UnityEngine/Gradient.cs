// Stands in for the Unity engine: Gradient and its keys. Evaluate blends the colour keys and the alpha keys
// linearly, holding the first and last key's value outside their times, as Unity's Blend mode does.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color col, float time)
		{
			color = col;
			this.time = time;
		}
	}

	[Serializable]
	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;

		public GradientAlphaKey(float alpha, float time)
		{
			this.alpha = alpha;
			this.time = time;
		}
	}

	[Serializable]
	public class Gradient
	{
		// Unity's default: opaque white from start to end.
		[SerializeField]
		GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		[SerializeField]
		GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			m_ColorKeys = Sorted(colorKeys, k => k.time);
			m_AlphaKeys = Sorted(alphaKeys, k => k.time);
		}

		public Color Evaluate(float time)
		{
			Color color = Blend(m_ColorKeys, k => k.time, k => k.color, time, Color.Lerp, Color.white);
			color.a = Blend(m_AlphaKeys, k => k.time, k => k.alpha, time, Mathf.Lerp, 1f);
			return color;
		}

		static T[] Sorted<T>(T[] keys, Func<T, float> time)
		{
			var copy = (T[])keys.Clone();
			Array.Sort(copy, (a, b) => time(a).CompareTo(time(b)));
			return copy;
		}

		static V Blend<K, V>(K[] keys, Func<K, float> time, Func<K, V> value, float t, Func<V, V, float, V> lerp, V none)
		{
			if (keys.Length == 0)
				return none;
			if (t <= time(keys[0]))
				return value(keys[0]);
			for (int i = 1; i < keys.Length; i++)
				if (t <= time(keys[i]))
				{
					float span = time(keys[i]) - time(keys[i - 1]);
					return lerp(value(keys[i - 1]), value(keys[i]), span > 0f ? (t - time(keys[i - 1])) / span : 1f);
				}
			return value(keys[keys.Length - 1]);
		}
	}
}
