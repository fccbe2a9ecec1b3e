// Prints what the screen shows: the active menus and dialogs, the texts the active objects show (NGUI labels,
// uGUI texts), sliders and filled bars, the sounds playing, the objects that take a click and those that can be
// dragged, each with the path a `click` or `drag` command takes.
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
			var lines = new List<string>();
			foreach (var root in FrameLoop.RootObjects())
				Collect(root.transform, root.name, lines);
			foreach (var drawn in GUI.drawn.Where(d => d.kind != "text" || d.text.Length > 0))
				lines.Add(drawn.kind + " " + (drawn.name ?? "GUI") + (drawn.kind == "button" ? "" : " \"" + drawn.text.Replace("\n", "\\n") + "\"")
					+ (drawn.selected ? " selected" : "") + (drawn.disabled ? " disabled" : ""));
			foreach (var line in lines)
				output.WriteLine("  " + line);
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
			var source = go.GetComponent<AudioSource>();
			if (source != null && source.isPlaying)
				lines.Add("sound " + path + " \"" + source.clip.name + "\" volume " + source.volume.ToString("0.00", CultureInfo.InvariantCulture));
			if (TakesClicks(go))
				lines.Add("button " + path);
			var item = go.GetComponent<elbeRo.UI.UGUI.UGUIDragDropItem>();
			if (item != null && item.IsDraggable)
				lines.Add("draggable " + path);
			foreach (Transform child in t)
				Collect(child, path + "/" + child.name, lines);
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
