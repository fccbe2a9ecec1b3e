using UnityEngine;

/// <summary>
/// Helpers for OnGUI code.
/// </summary>
public static class GUITools
{
	/// <summary>
	/// Draws a thin empty box across the current layout group: a line, upright when vertical is set.
	/// </summary>
	public static void DrawSeparator(bool vertical)
	{
		if (vertical)
		{
			GUILayout.Box(string.Empty, GUILayout.Width(1f), GUILayout.ExpandHeight(true));
		}
		else
		{
			GUILayout.Box(string.Empty, GUILayout.Height(1f), GUILayout.ExpandWidth(true));
		}
	}
}
