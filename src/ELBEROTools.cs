using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Small engine helpers of the studio library.
/// </summary>
public static class ELBEROTools
{
	/// <summary>
	/// The iOS version the game runs on as major.minor, e.g. 9.3 for "iPhone OS 9.3.2"; 0 on any other platform.
	/// </summary>
	public static float iOSVersion
	{
		get
		{
			if (Application.platform != RuntimePlatform.IPhonePlayer)
			{
				return 0f;
			}

			Match match = Regex.Match(SystemInfo.operatingSystem ?? string.Empty, @"(\d+)(?:\.(\d+))?");
			if (!match.Success)
			{
				return 0f;
			}

			string version = match.Groups[1].Value + "." + (match.Groups[2].Success ? match.Groups[2].Value : "0");
			float result;
			return float.TryParse(version, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0f;
		}
	}

	/// <summary>
	/// Activates or deactivates the object; a null or destroyed object is left alone.
	/// </summary>
	public static void SetActive(GameObject gameObject, bool active)
	{
		if (gameObject)
		{
			gameObject.SetActive(active);
		}
	}

	/// <summary>
	/// Destroys the object at once; a null or already destroyed object is left alone. allowDestroyingAssets must be
	/// set to destroy an asset (a ScriptableObject that lives in its controller's file, for instance).
	/// </summary>
	public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false)
	{
		if (obj)
		{
			Object.DestroyImmediate(obj, allowDestroyingAssets);
		}
	}

	/// <summary>
	/// A random named value of the enum whose bits all lie in the mask, e.g. Male or Female for the mask
	/// Male | Female (or -1, everything). A mask that holds no named value (0, nothing) leaves every value to choose from.
	/// </summary>
	public static T GetRandomEnumValue<T>(T mask) where T : struct, IConvertible
	{
		if (!typeof(T).IsEnum)
		{
			throw new ArgumentException(typeof(T).Name + " is not an enum.");
		}

		long maskBits = Convert.ToInt64(mask, CultureInfo.InvariantCulture);
		var all = new List<T>();
		var inMask = new List<T>();
		var seen = new HashSet<long>();
		foreach (T value in Enum.GetValues(typeof(T)))
		{
			long bits = Convert.ToInt64(value, CultureInfo.InvariantCulture);
			// A zero value (None) would match every mask, so it is never drawn.
			if (bits == 0 || !seen.Add(bits))
			{
				continue;
			}

			all.Add(value);
			if ((maskBits & bits) == bits)
			{
				inMask.Add(value);
			}
		}

		List<T> candidates = inMask.Count > 0 ? inMask : all;
		if (candidates.Count == 0)
		{
			return mask;
		}

		return candidates[UnityEngine.Random.Range(0, candidates.Count)];
	}
}
