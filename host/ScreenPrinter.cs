// Prints what the screen shows: where the main camera looks, the active menus and dialogs, the texts the active
// objects show (NGUI labels, uGUI texts), images' sprites, sliders and filled bars, the sounds playing, the objects that
// take a click and those that can be dragged and, while one can, the world's drop targets, each with the path a `click`
// or `drag` command takes; then what OnGUI drew in the last frame: its labels, buttons (GUI/<text>) and text fields.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using elbeRo.UI;
using elbeRo.UI.Menu;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
	public static class ScreenPrinter
	{
		public static void Print(TextWriter output)
		{
			output.WriteLine("screen at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "s");
			// Where the main camera looks: the floor point at the screen's centre, and its distance.
			var camera = Camera.main;
			if (camera != null)
			{
				var ray = camera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
				float distance;
				if (new Plane(Vector3.up, 0f).Raycast(ray, out distance))
				{
					var point = ray.GetPoint(distance);
					output.WriteLine("  camera " + camera.name + " looks at " + Format(point) + " from " + Format(Vector3.Distance(camera.transform.position, point)));
				}
			}
			var lines = new List<string>();
			var seen = new Dictionary<string, int>();
			foreach (var root in FrameLoop.RootObjects())
				Collect(root.transform, Named(root.transform, seen), lines);
			// Drop targets only while something can be dragged onto them.
			bool dragging = lines.Any(l => l.StartsWith("draggable "));
			foreach (var drawn in GUI.drawn.Where(d => d.kind != "text" || d.text.Length > 0))
				lines.Add(drawn.kind + " " + (drawn.name ?? "GUI") + (drawn.kind == "button" ? "" : " \"" + drawn.text.Replace("\n", "\\n") + "\"")
					+ (drawn.selected ? " selected" : "") + (drawn.disabled ? " disabled" : ""));
			foreach (var line in lines)
				if (dragging || !line.StartsWith("target "))
					output.WriteLine("  " + line);
		}

		static string Format(Vector3 point)
		{
			return "(" + Format(point.x) + ", " + Format(point.y) + ", " + Format(point.z) + ")";
		}

		/// <summary>Two decimals, a rounded -0 shown as 0.</summary>
		static string Format(float value)
		{
			return ((float)System.Math.Round(value, 2) + 0f).ToString("0.00", CultureInfo.InvariantCulture);
		}

		static void Collect(Transform t, string path, List<string> lines)
		{
			var go = t.gameObject;
			if (!go.activeInHierarchy || (go.hideFlags & HideFlags.HideInHierarchy) != 0)
				return;
			if (go.GetComponent<Menu>() != null)
				lines.Add("menu " + path);
			if (go.GetComponent<IModalDialog>() != null)
				lines.Add("dialog " + path);
			var label = go.GetComponent<UILabel>();
			if (label != null && label.enabled)
				lines.Add("text " + path + " \"" + label.text + "\"");
			var text = go.GetComponent<UnityEngine.UI.Text>();
			if (text != null && text.enabled)
				lines.Add("text " + path + " \"" + text.text + "\"");
			var slider = go.GetComponent<UnityEngine.UI.Slider>();
			if (slider != null)
				lines.Add("slider " + path + " " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
			var image = go.GetComponent<UnityEngine.UI.Image>();
			if (image != null && image.type == UnityEngine.UI.Image.Type.Filled)
				lines.Add("bar " + path + " " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
			else if (image != null && image.sprite != null)
				lines.Add("image " + path + " \"" + image.sprite.name + "\"");
			var source = go.GetComponent<AudioSource>();
			if (source != null && source.isPlaying)
				lines.Add("sound " + path + " \"" + source.clip.name + "\" volume " + source.volume.ToString("0.00", CultureInfo.InvariantCulture));
			if (TakesClicks(go))
				lines.Add("button " + path);
			var item = go.GetComponent<elbeRo.UI.UGUI.UGUIDragDropItem>();
			if (item != null && item.IsDraggable)
				lines.Add("draggable " + path);
			var target = go.GetComponent<PetHotel.GameLogic.World.Buildings.IEnclosureDragTarget>();
			if (target != null)
				lines.Add("target " + path + " " + target.DragTarget);
			var siblings = new Dictionary<string, int>();
			foreach (Transform child in t)
				Collect(child, path + "/" + Named(child, siblings), lines);
		}

		/// <summary>The object's name, with [n] for the n-th active one (from 0) among active siblings of that name.</summary>
		static string Named(Transform t, Dictionary<string, int> seen)
		{
			if (!t.gameObject.activeInHierarchy)
				return t.name;
			int n;
			seen.TryGetValue(t.name, out n);
			seen[t.name] = n + 1;
			return n > 0 ? t.name + "[" + n + "]" : t.name;
		}

		/// <summary>The active object at a path as this prints it ("Menu/Item[1]/Button"), or by its bare name; or null.</summary>
		public static GameObject Find(string path)
		{
			if (!path.Contains("/") && !path.Contains("["))
				return GameObject.Find(path);
			IEnumerable<Transform> level = FrameLoop.RootObjects().Select(g => g.transform);
			Transform found = null;
			foreach (var part in path.Split('/'))
			{
				int open = part.IndexOf('['), n = 0;
				var name = open > 0 && part.EndsWith("]") && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out n) ? part.Substring(0, open) : part;
				found = level.Where(c => c.name == name && c.gameObject.activeInHierarchy).Skip(n).FirstOrDefault();
				if (found == null)
					return null;
				level = found.Cast<Transform>();
			}
			return found != null ? found.gameObject : null;
		}

		/// <summary>An object with an NGUI click or press message, or a uGUI pointer click or down handler (a studio
		/// event listener only while interactable).</summary>
		static bool TakesClicks(GameObject go)
		{
			return go.GetComponents<MonoBehaviour>().Any(b => b is elbeRo.UI.UGUI.UGUIEventListener
				? ((elbeRo.UI.UGUI.UGUIEventListener)b).IsInteractable()
				: b is IPointerClickHandler || b is IPointerDownHandler || HasMessage(b, "OnClick") || HasMessage(b, "OnPress"));
		}

		static bool HasMessage(MonoBehaviour behaviour, string name)
		{
			for (var type = behaviour.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
				if (type.GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
					| System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly) != null)
					return true;
			return false;
		}
	}
}
