// Prints what the screen shows: the active objects of the scene, as a tree.
using System.IO;
using UnityEngine;

namespace Host
{
	public static class ScreenPrinter
	{
		public static void Print(TextWriter output)
		{
			output.WriteLine("screen at " + Time.time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "s, frame " + Time.frameCount);
			foreach (var root in FrameLoop.RootObjects())
				PrintObject(output, root.transform, 1);
		}

		static void PrintObject(TextWriter output, Transform t, int depth)
		{
			var go = t.gameObject;
			if (!go.activeInHierarchy || (go.hideFlags & HideFlags.HideInHierarchy) != 0)
				return;
			output.WriteLine(new string(' ', depth * 2) + go.name);
			foreach (Transform child in t)
				PrintObject(output, child, depth + 1);
		}
	}
}
