// Stands in for the Unity engine: GUISkin, the styles of the immediate-mode GUI; the default skin is a blank one.
namespace UnityEngine
{
	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle box { get; } = new GUIStyle { name = "box" };
		public GUIStyle window { get; } = new GUIStyle { name = "window" };

		/// <summary>The style of that name, or null (Unity logs that it is missing).</summary>
		public GUIStyle GetStyle(string styleName)
		{
			foreach (var style in new[] { box, window })
				if (string.Equals(style.name, styleName, System.StringComparison.OrdinalIgnoreCase))
					return style;
			Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
			return null;
		}
	}
}
