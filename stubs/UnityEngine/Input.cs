// Stands in for the Unity engine: Input, whose keys, mouse and touches the host or a test sets.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pressQueue = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> releaseQueue = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> tapped = new HashSet<KeyCode>();
		static Touch[] touchList = new Touch[0];
		static Touch[] nextTouches;

		/// <summary>
		/// These can be set freely by the host or a test here, while in Unity both are read-only
		/// and come from the device.
		/// </summary>
		public static Vector3 mousePosition { get; set; }
		public static Vector2 mouseScrollDelta { get; set; }

		#region Set by the host or a test

		/// <summary>The key goes down at the next frame and stays held until ReleaseKey.</summary>
		public static void PressKey(KeyCode key) { pressQueue.Add(key); }

		public static void ReleaseKey(KeyCode key) { releaseQueue.Add(key); }

		/// <summary>The key goes down at the next frame and up at the frame after.</summary>
		public static void TapKey(KeyCode key)
		{
			pressQueue.Add(key);
			tapped.Add(key);
		}

		/// <summary>The touches the next frame reports (until set again).</summary>
		public static void SetTouches(params Touch[] touches) { nextTouches = touches; }

		#endregion

		internal static void BeginFrame()
		{
			down.Clear();
			up.Clear();
			foreach (var key in releaseQueue)
				if (held.Remove(key))
					up.Add(key);
			releaseQueue.Clear();
			foreach (var key in pressQueue)
				if (held.Add(key))
					down.Add(key);
			pressQueue.Clear();
			foreach (var key in tapped)
				releaseQueue.Add(key);
			tapped.Clear();
			if (nextTouches != null)
			{
				touchList = nextTouches;
				nextTouches = null;
			}
		}

		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); pressQueue.Clear(); releaseQueue.Clear(); tapped.Clear();
			touchList = new Touch[0];
			nextTouches = null;
			mousePosition = Vector3.zero;
			mouseScrollDelta = Vector2.zero;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }
	}
}
