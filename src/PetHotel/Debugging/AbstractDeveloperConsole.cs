/*
 * Base for a singleton OnGUI developer console: subclasses register named pages with
 * AddToolbarEntry, and OnGUI draws a full-screen window with a close button, the bundle version, a
 * toolbar over those pages and the selected page's draw callback. Show toggles visibility, turning
 * TouchKit input off while the console is open and switching the child collider and canvas group
 * so they only take input when it is open. The console opens and closes with the backslash or
 * caret key, or once the static tap counter reaches seven.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using elbeRo;
using PetHotel;
using PetHotel.GameLogic.Player;

namespace PetHotel.Debugging
{
	/// <summary>
	/// Provides a simple OnGUI based developer console with page selection.
	/// </summary>
	[AddComponentMenu("")]	// don't show in menu
	public class AbstractDeveloperConsole<T> : MonoBehaviourSingleton<T> where T : MonoBehaviour, ISingleton
	{

		/// <summary>
		/// Static, so there is one counter per closed generic type; OnGUI toggles the console and
		/// resets it to 0 once it reaches 7.
		/// </summary>
		private static int taps = 0;
	
		/// <summary>
		/// When true the window is not drawn even while the console is shown, but the key and tap
		/// toggles still work.
		/// </summary>
		public static bool HideGUI
		{
			get;
			set;
		}
		
		private class ToolbarEntry
		{
			public string name;
			public Action drawCallback;
		}
		
		[SerializeField]
		private UnityEngine.Font font = null;
		
		[SerializeField]
		protected UnityEngine.GUISkin	customSkin = null;

        [SerializeField]
        private float scale = 1.0f;

		protected int fontSize = 0;

		protected GUISkin defaultSkin = null;
		
		protected GUIStyle listStyle = null;
		
		private List<ToolbarEntry> toolbarEntries = new List<ToolbarEntry>();
	
		private bool show = false;
		
		private int toolbarIndex = 0;

		private TKTapRecognizer gesture = null;

		private float native_width = 1920.0f;

		private float native_height = 1080.0f;


        protected override void OnAwake()
		{
			base.OnAwake ();

			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			{
				fontSize = 32;
			}
			else
			{
				fontSize = 12;
			}
		
            fontSize = 32;

			listStyle = new GUIStyle();
			listStyle.normal.textColor = Color.white; 
			listStyle.fontSize = fontSize;
			listStyle.onHover.background = listStyle.hover.background = new Texture2D(2, 2);
			listStyle.padding.left =  listStyle.padding.right = listStyle.padding.top = listStyle.padding.bottom = 1;

		// Disable collider to block touch inputs when GUI is closed
		var collider = GetComponentInChildren<Collider>();
		if(collider)
			collider.enabled = false;

			// Do the same for the canvas group
			var canvasGroup = GetComponentInChildren<CanvasGroup>();
			if(canvasGroup)
			{
				canvasGroup.interactable = false;
				canvasGroup.blocksRaycasts = false;
			}

        }
		

		protected override void OnEnable ()
		{
			base.OnEnable ();
			// The console object stays active so its OnGUI keeps running.
			ELBEROTools.SetActive(this.gameObject, true);
		}


		protected virtual void OnDisable () 
		{

		}

		protected virtual void Show(bool enable)
		{
			show = enable;

			// Disable touch input while GUI is active
			TouchKit.instance.enabled = !enable;
			
			// Disable colliders when GUI is closed
			var collider = GetComponentInChildren<Collider>();
			if(collider)
				collider.enabled = show;

			var canvasGroup = GetComponentInChildren<CanvasGroup>();
			if(canvasGroup)
			{
				canvasGroup.interactable = show;
				canvasGroup.blocksRaycasts = show;
			}
		}

		protected GUIStyle GetCustomStyle(string name)
		{
			if(customSkin)
			{
				return customSkin.GetStyle(name);
			}
			   
			return null;
		}
		protected virtual void OnGUI()
		{
			GUISkin oldSkin = GUI.skin;
			if(customSkin)
			{
				GUI.skin = customSkin;
			}
			
			// hide console with '\'
			if(Event.current.type == EventType.KeyDown && (Event.current.keyCode == KeyCode.Backslash || Event.current.keyCode == KeyCode.Caret)) 
			{
				Show(!show);
				// The key event is marked used so no other OnGUI handler in this frame reacts to
				// the same key press.
				Event.current.type = EventType.Ignore;
				Event.current.Use();
				return;
			}

			if(taps >= 7)
			{
				taps = 0;
				Show(!show);
			}
		
			if(show && !HideGUI)
			{	
				GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
				GUILayout.BeginVertical(GUI.skin.window, GUILayout.ExpandWidth(true), GUILayout.ExpandHeight(true));
			

				GUILayout.BeginHorizontal();
				if(GUILayout.Button("Close", GUILayout.ExpandWidth(false)))
				{
					Show (false);
				}
						
				// Spacer
				GUILayout.FlexibleSpace();
				
				// Draw version footer
				var versionString = "v" + RuntimePlayerSettings.BundleVersion;
				GUILayout.Label(versionString);
			
				GUILayout.EndHorizontal();
			
			GUITools.DrawSeparator(false);
			
			// Tabs come from the registered entries in the order they were added; the bounds check
			// below means no page is drawn while none are registered.
			toolbarIndex = GUILayout.Toolbar(toolbarIndex, toolbarEntries.Select(e => e.name).ToArray());
		
			// Draw the contents
			if (toolbarIndex >= 0 && toolbarIndex < toolbarEntries.Count)
				toolbarEntries[toolbarIndex].drawCallback();

			GUILayout.EndVertical();
			GUILayout.EndArea();
			}
			// Restores the skin saved at the top so other OnGUI code keeps its own look.
			GUI.skin = oldSkin;
		}

		protected void AddToolbarEntry(string name, Action drawCallback)
		{
			// Registering the same name twice adds a second tab; nothing is de-duplicated.
			toolbarEntries.Add(new ToolbarEntry() { name = name, drawCallback = drawCallback });
		}
		
		
	}
}
