// The start: plays the host's part for the game. It builds what the first scene holds, runs the frame loop and
// reads typed commands, one a line, as the player's input (see README.md).
using System;
using System.Globalization;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			FirstScene.Build();
			FrameLoop.Step();
			Console.WriteLine("started; commands: wait SECONDS, click PATH, drag PATH PATH [SECONDS], scroll AMOUNT, tap NAME, key KEYCODE, screen, quit");
			string line;
			while ((line = Console.ReadLine()) != null)
				if (!Run(line))
					break;
			FrameLoop.Quit();
			Console.WriteLine("quit");
			return 0;
		}

		/// <summary>
		/// A click as both UI systems deliver it: NGUI's press, release and click messages, and uGUI's pointer
		/// events through the scene's input module.
		/// </summary>
		static void Click(GameObject target)
		{
			target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			var events = UnityEngine.EventSystems.EventSystem.current;
			var module = events != null ? events.GetComponent<UnityEngine.EventSystems.PointerInputModule>() : null;
			if (module != null && target.activeInHierarchy)
				module.Click(target);
		}

		/// <summary>
		/// A touch on the world object of that name or path, as a finger gives it: aimed at its collider through the
		/// main camera, the screen ray finds the nearest collider there, the touch begins and ends over it in two
		/// frames and the input module sends that object the pointer's press, release and click. Returns the object
		/// the ray hit, or null.
		/// </summary>
		public static GameObject Tap(string name)
		{
			var target = GameObject.Find(name);
			var camera = Camera.main;
			if (target == null || camera == null)
				return null;
			var collider = target.GetComponentInChildren<Collider>();
			Vector2 point = camera.WorldToScreenPoint(collider != null ? collider.bounds.center : target.transform.position);
			GameObject hit = null;
			float nearest = float.MaxValue;
			foreach (var candidate in Physics.RaycastAll(camera.ScreenPointToRay(point)))
				if (candidate.distance < nearest)
				{
					nearest = candidate.distance;
					hit = candidate.collider.gameObject;
				}
			if (hit == null)
				return null;
			var module = UnityEngine.EventSystems.EventSystem.current.GetComponent<UnityEngine.EventSystems.PointerInputModule>();
			Input.SetTouches(new Touch { fingerId = 0, position = point, rawPosition = point, phase = TouchPhase.Began, tapCount = 1 });
			module.PressPointer(hit, UnityEngine.EventSystems.PointerInputModule.DefaultPointerId);
			FrameLoop.Step();
			Input.SetTouches(new Touch { fingerId = 0, position = point, rawPosition = point, phase = TouchPhase.Ended, tapCount = 1 });
			module.ReleasePointer(hit, UnityEngine.EventSystems.PointerInputModule.DefaultPointerId);
			FrameLoop.Step();
			Input.SetTouches();
			return hit;
		}

		static string PathOf(Transform transform)
		{
			return transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
		}

		/// <summary>Runs one typed command (a blank line or one starting with # is skipped); false ends the game.</summary>
		public static bool Run(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				return true;
			var parts = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			var argument = parts.Length > 1 ? parts[1].Trim() : string.Empty;
			switch (parts[0].ToLowerInvariant())
			{
				case "wait":
					float seconds;
					if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					{
						Console.WriteLine("wait needs a number of seconds");
						return true;
					}
					FrameLoop.Run(seconds);
					Console.WriteLine("time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
					return true;
				case "click":
					var target = ScreenPrinter.Find(argument);
					bool drawn = argument.StartsWith("GUI/") && GUI.Click(argument);
					if (target == null && !drawn)
					{
						Console.WriteLine("no active object at " + argument);
						return true;
					}
					if (target != null)
						Click(target);
					FrameLoop.Step();
					Console.WriteLine("clicked " + argument);
					return true;
				case "drag":
					// Pressed on the first, moved over the second and released there, the left button held throughout:
					// in five frames, or over the seconds given.
					var ends = argument.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					var from = ends.Length >= 2 ? ScreenPrinter.Find(ends[0]) : null;
					var to = ends.Length >= 2 ? ScreenPrinter.Find(ends[1]) : null;
					float hold = 0f;
					var input = UnityEngine.EventSystems.EventSystem.current;
					if (from == null || to == null || input == null
						|| (ends.Length > 2 && !float.TryParse(ends[2], NumberStyles.Float, CultureInfo.InvariantCulture, out hold)))
					{
						Console.WriteLine("drag needs two active objects and maybe seconds: PATH PATH [SECONDS]");
						return true;
					}
					Input.PressKey(KeyCode.Mouse0);
					input.GetComponent<UnityEngine.EventSystems.PointerInputModule>().Drag(from, to, Mathf.Max(5, Mathf.RoundToInt(hold / FrameLoop.FrameTime)));
					Input.ReleaseKey(KeyCode.Mouse0);
					FrameLoop.Step();
					Console.WriteLine("dragged " + ends[0] + " onto " + ends[1]);
					return true;
				case "scroll":
					// The mouse wheel turned for one frame, then a second for the view to settle.
					float amount;
					if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out amount))
					{
						Console.WriteLine("scroll needs an amount");
						return true;
					}
					Input.mouseScrollDelta = new Vector2(0f, amount);
					FrameLoop.Step();
					Input.mouseScrollDelta = Vector2.zero;
					FrameLoop.Run(1f);
					Console.WriteLine("scrolled " + argument);
					return true;
				case "tap":
					var tapped = Tap(argument);
					Console.WriteLine(tapped == null ? "nothing to tap at " + argument : "tapped " + PathOf(tapped.transform));
					return true;
				case "key":
					KeyCode key;
					if (!Enum.TryParse(argument, true, out key))
					{
						Console.WriteLine("no key " + argument);
						return true;
					}
					Input.TapKey(key);
					FrameLoop.RunFrames(2);
					Console.WriteLine("pressed " + key);
					return true;
				case "screen":
					ScreenPrinter.Print(Console.Out);
					return true;
				case "quit":
					return false;
				default:
					Console.WriteLine("unknown command: " + parts[0]);
					return true;
			}
		}
	}
}
