// Stands in for the Unity engine: GUILayout, the immediate-mode GUI laid out automatically (see GUI.cs). Nothing is
// laid out or drawn: groups and areas only bracket their controls, a scroll view stays where it is set.
namespace UnityEngine
{
	public static class GUILayout
	{
		#region Groups

		public static void BeginArea(Rect screenRect) { }

		/// <summary>
		/// The area's text is recorded as a plain label in GUI.drawn and the style is ignored,
		/// where Unity draws the text as the area's background in that style.
		/// </summary>
		public static void BeginArea(Rect screenRect, string text, GUIStyle style) { GUI.Label(screenRect, text); }

		public static void EndArea() { }

		public static void BeginHorizontal(params GUILayoutOption[] options) { }

		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }

		public static void EndHorizontal() { }

		public static void BeginVertical(params GUILayoutOption[] options) { }

		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }

		public static void EndVertical() { }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) { return scrollPosition; }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return scrollPosition; }

		public static void EndScrollView() { }

		public static void FlexibleSpace() { }

		#endregion

		#region Controls

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(default(Rect), text); }

		public static void Box(string text, params GUILayoutOption[] options) { GUI.Label(default(Rect), text); }

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(text); }

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(text); }

		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.TextField(text); }

		/// <summary>A row of buttons; returns the one clicked, else the one selected.</summary>
		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
		{
			int result = selected;
			for (int i = 0; i < texts.Length; i++)
				if (GUI.Button(texts[i], i == selected))
					result = i;
			return result;
		}

		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
		{
			// xCount is ignored here, so the cells become one row of buttons: only the returned
			// index matches Unity's grid, not its layout.
			return Toolbar(selected, texts);
		}

		public static int SelectionGrid(int selected, GUIContent[] contents, int xCount, params GUILayoutOption[] options)
		{
			return Toolbar(selected, System.Array.ConvertAll(contents, c => c.text));
		}

		#endregion

		#region Options

		public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }

		public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }

		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption("MinWidth", minWidth); }

		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption("ExpandWidth", expand); }

		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption("ExpandHeight", expand); }

		#endregion
	}
}
