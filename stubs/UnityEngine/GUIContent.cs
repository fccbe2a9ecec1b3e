// Stands in for the Unity engine: GUIContent, what an immediate-mode GUI control shows (its text here).
namespace UnityEngine
{
	public class GUIContent
	{
		public string text { get; set; }

		public GUIContent(string text) { this.text = text; }
	}
}
