// Stands in for the Unity engine: GUIStyle and its GUIStyleState, the look of an immediate-mode GUI control; kept,
// not drawn. A string stands for the style of that name in the current skin, as in Unity.
namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public string name { get; set; } = string.Empty;
		public GUIStyleState normal { get; } = new GUIStyleState();
		public GUIStyleState hover { get; } = new GUIStyleState();
		public GUIStyleState onHover { get; } = new GUIStyleState();
		public RectOffset padding { get; } = new RectOffset();
		public int fontSize { get; set; }
		public bool wordWrap { get; set; }

		public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }
	}
}
