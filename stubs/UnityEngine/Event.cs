// Stands in for the Unity engine: the immediate-mode GUI's Event; Event.current is the frame's (see GUI.cs).
using System;

namespace UnityEngine
{
	public sealed class Event
	{
		public static Event current { get; set; } = new Event { type = EventType.Repaint };

		public EventType type { get; set; }
		public KeyCode keyCode { get; set; }
		public char character { get; set; }

		/// <summary>The name of the drawn button a click is aimed at.</summary>
		internal string target;

		public void Use() { type = EventType.Used; }

		/// <summary>A key press by its name ("return", "a", "f1"), after any modifier signs (&amp;^%#).</summary>
		public static Event KeyboardEvent(string key)
		{
			string name = key.TrimStart('&', '^', '%', '#');
			KeyCode code;
			if (name.Length == 1)
				code = (KeyCode)char.ToLowerInvariant(name[0]);
			else if (!Enum.TryParse(name, true, out code))
				code = KeyCode.None;
			return new Event { type = EventType.KeyDown, keyCode = code, character = name.Length == 1 ? name[0] : '\0' };
		}
	}
}
