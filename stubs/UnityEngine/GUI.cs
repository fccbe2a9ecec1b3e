// Stands in for the Unity engine: the immediate-mode GUI (GUI). Nothing is drawn. OnGUI runs once a frame with one
// event: a key the host or a test sent (KeyDown, its character for a printable key), a click on a drawn button
// (MouseUp), else Repaint; events of one frame beyond the first wait for the next frames. What OnGUI draws in a
// frame (labels, buttons, text fields) is kept in `drawn`; a button is named GUI/<text> (GUI/<text>#2 for the second
// of that text in the frame) and Click(name) presses it in the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>A label ("text"), button or text field ("field") drawn in the frame.</summary>
		public sealed class Drawn
		{
			public string kind, name, text;
			public bool selected, disabled;
			internal string key;
		}

		static GUISkin current;
		static readonly Queue<Event> queued = new Queue<Event>();
		static string nextControlName, focusedControl = string.Empty;

		/// <summary>What OnGUI drew in the last frame, in order.</summary>
		public static readonly List<Drawn> drawn = new List<Drawn>();

		public static GUISkin skin
		{
			get { if (!current) current = ScriptableObject.CreateInstance<GUISkin>(); return current; }
			set { current = value; }
		}

		public static Color color { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;

		#region Set by the host or a test

		/// <summary>Presses the button of that name in the next frame; false when the last frame drew none.</summary>
		public static bool Click(string name)
		{
			if (!drawn.Any(d => d.kind == "button" && d.name == name))
				return false;
			queued.Enqueue(new Event { type = EventType.MouseUp, target = name });
			return true;
		}

		#endregion

		internal static void BeginFrame()
		{
			foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)).Cast<KeyCode>().Distinct())
				if (key < KeyCode.Mouse0 && Input.GetKeyDown(key))
					queued.Enqueue(new Event { type = EventType.KeyDown, keyCode = key, character = key >= KeyCode.Space && (int)key < 127 ? (char)key : '\0' });
			Event.current = queued.Count > 0 ? queued.Dequeue() : new Event { type = EventType.Repaint };
			drawn.Clear();
			nextControlName = null;
		}

		internal static void Reset()
		{
			queued.Clear();
			drawn.Clear();
			focusedControl = string.Empty;
			nextControlName = null;
			enabled = true;
			color = contentColor = Color.white;
		}

		static Drawn Add(string kind, string key, string text)
		{
			int count = drawn.Count(d => d.kind == kind && d.key == key);
			var drawnControl = new Drawn { kind = kind, key = key, text = text, disabled = !enabled };
			drawnControl.name = kind == "text" ? null : "GUI/" + key.Replace("\n", "\\n") + (count > 0 ? "#" + (count + 1) : "");
			drawn.Add(drawnControl);
			return drawnControl;
		}

		/// <summary>A button (or a toolbar's or grid's cell): true in the frame it is clicked.</summary>
		internal static bool Button(string text, bool selected = false)
		{
			nextControlName = null;
			var button = Add("button", text, text);
			button.selected = selected;
			var e = Event.current;
			if (!enabled || e.type != EventType.MouseUp || e.target != button.name)
				return false;
			e.Use();
			return true;
		}

		/// <summary>A text field: while it has the focus, a typed character is added and Backspace takes the last one off.</summary>
		internal static string TextField(string text)
		{
			string controlName = nextControlName;
			nextControlName = null;
			var field = Add("field", controlName ?? "field", text);
			var e = Event.current;
			if (enabled && controlName != null && controlName == focusedControl && e.type == EventType.KeyDown)
			{
				if (e.keyCode == KeyCode.Backspace && text.Length > 0)
					text = text.Substring(0, text.Length - 1);
				else if (e.character != '\0')
					text += e.character;
				else
					return text;
				e.Use();
			}
			return field.text = text;
		}

		public static void Label(Rect position, string text)
		{
			nextControlName = null;
			Add("text", null, text);
		}

		public static void SetNextControlName(string name) { nextControlName = name; }

		public static string GetNameOfFocusedControl() { return focusedControl; }

		public static void FocusControl(string name) { focusedControl = name ?? string.Empty; }
	}
}
