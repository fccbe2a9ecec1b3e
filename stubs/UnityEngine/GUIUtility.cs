// Stands in for the Unity engine: GUIUtility; the clipboard is a string kept for the run (no system clipboard here).
namespace UnityEngine
{
	public static class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = string.Empty;
	}
}
