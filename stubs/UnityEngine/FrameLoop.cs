// Stands in for the Unity engine: the frame loop that plays the host's part. It keeps the scene's objects and
// calls their messages in Unity's order: Awake and OnEnable on activation, Start before the first Update, then
// FixedUpdate, Update, coroutines, LateUpdate, end-of-frame coroutines and the destroys of the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class FrameLoop
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<Action> endOfFrame = new List<Action>();

		/// <summary>The time one frame advances; fixed, so runs repeat.</summary>
		public static float FrameTime = 0.02f;

		#region Registry

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Unregister(GameObject go) { objects.Remove(go); }

		internal static void Register(Component component)
		{
			var behaviour = component as MonoBehaviour;
			if (behaviour != null)
				behaviours.Add(behaviour);
		}

		/// <summary>The live objects of the scene, assets left out.</summary>
		internal static GameObject[] SceneObjects()
		{
			return objects.Where(g => !g.destroyed && !g.isAsset).ToArray();
		}

		/// <summary>The scene's root objects, in the order they were made.</summary>
		public static GameObject[] RootObjects()
		{
			return SceneObjects().Where(g => g.transform.parent == null).ToArray();
		}

		internal static int RootIndex(Transform t)
		{
			return Array.IndexOf(RootObjects(), t.gameObject);
		}

		#endregion

		#region Activation

		/// <summary>Sends Awake, OnEnable or OnDisable where an object's activeInHierarchy changed.</summary>
		internal static void RefreshActivation(GameObject go)
		{
			if (go.destroyed || go.isAsset)
				return;
			bool active = go.activeInHierarchy;
			if (active == go.wasActiveInHierarchy)
				return;
			go.wasActiveInHierarchy = active;
			foreach (var c in go.components.ToArray())
				RefreshComponent(c);
			foreach (var child in go.transform.children.ToArray())
				RefreshActivation(child.gameObject);
		}

		internal static void RefreshComponent(Component component)
		{
			var behaviour = component as MonoBehaviour;
			if (behaviour == null || behaviour.destroyed || behaviour.gameObject.isAsset)
				return;
			var go = behaviour.gameObject;
			bool active = go.activeInHierarchy;
			if (active && !behaviour.awoken)
			{
				behaviour.awoken = true;
				Messages.Invoke(behaviour, "Awake");
				if (behaviour.destroyed || !go.activeInHierarchy)
					return;
			}
			bool enable = active && behaviour.enabled && behaviour.awoken;
			if (enable && !behaviour.enableSent)
			{
				behaviour.enableSent = true;
				Messages.Invoke(behaviour, "OnEnable");
			}
			else if (!enable && behaviour.enableSent)
			{
				behaviour.enableSent = false;
				Messages.Invoke(behaviour, "OnDisable");
			}
			if (!active)
				Coroutines.Stop(behaviour, c => true);
		}

		#endregion

		#region Destroy

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (delay <= 0f)
				obj.destroyPending = true;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyComponent(Component component, bool wasActive)
		{
			if (component.destroyed)
				return;
			var behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				if (behaviour.enableSent)
				{
					behaviour.enableSent = false;
					Messages.Invoke(behaviour, "OnDisable");
				}
				if (behaviour.awoken)
					Messages.Invoke(behaviour, "OnDestroy");
				Coroutines.Stop(behaviour, c => true);
				behaviours.Remove(behaviour);
			}
			component.destroyed = true;
			if (!(component is Transform))
				component.gameObject.RemoveComponent(component);
		}

		static void ProcessDestroyQueue()
		{
			var due = destroyQueue.Where(e => e.Value <= Time.time).ToArray();
			foreach (var entry in due)
			{
				destroyQueue.Remove(entry);
				if (entry.Key)
					entry.Key.DestroyNow();
			}
		}

		#endregion

		#region Frames

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			Stepping = true;
			Time.Advance(FrameTime);
			Input.BeginFrame();
			Graphics.passes.Clear();
			foreach (var b in behaviours.ToArray())
				if (!b.started && b.awoken && b.isActiveAndEnabled)
				{
					b.started = true;
					Messages.Invoke(b, "Start");
				}
			Call("FixedUpdate");
			Rigidbody2D.Simulate(Time.fixedDeltaTime);
			Call("Update");
			Coroutines.Run(Coroutines.Phase.Update);
			Call("LateUpdate");
			Camera.RenderFrame();
			GUI.BeginFrame();
			Call("OnGUI");
			Coroutines.Run(Coroutines.Phase.EndOfFrame);
			ProcessDestroyQueue();
			var actions = endOfFrame.ToArray();
			endOfFrame.Clear();
			foreach (var action in actions)
				action();
			Time.EndFrame();
			Stepping = false;
		}

		/// <summary>Runs the action at the end of the current frame (a scene load, say).</summary>
		internal static void AtEndOfFrame(Action action) { endOfFrame.Add(action); }

		/// <summary>True while a frame runs; between frames (the host's or a test's calls) the next frame is Time.frameCount.</summary>
		internal static bool Stepping { get; private set; }

		/// <summary>Runs frames until the given game time has passed.</summary>
		public static void Run(float seconds)
		{
			int frames = Mathf.Max(1, Mathf.CeilToInt(seconds / FrameTime - 0.0001f));
			RunFrames(frames);
		}

		public static void RunFrames(int frames)
		{
			for (int i = 0; i < frames && !Application.isQuitting; i++)
				Step();
		}

		static void Call(string message)
		{
			foreach (var b in behaviours.ToArray())
				if (b.started && b.isActiveAndEnabled && Messages.Find(b.GetType(), message) != null)
					Messages.Invoke(b, message);
		}

		/// <summary>Sends a message to every awake MonoBehaviour (OnApplicationPause, OnApplicationFocus...).</summary>
		public static void SendToAll(string message, object value = null)
		{
			foreach (var b in behaviours.ToArray())
				if (b.awoken && !b.destroyed && Messages.Find(b.GetType(), message) != null)
					Messages.Invoke(b, message, value);
		}

		/// <summary>Ends the game as Unity does: OnApplicationQuit, then every object destroyed, then the prefs saved.</summary>
		public static void Quit()
		{
			SendToAll("OnApplicationQuit");
			Application.isQuitting = true;
			DestroyAll();
			PlayerPrefs.Save();
		}

		/// <summary>Destroys the objects of the scene; those kept with DontDestroyOnLoad stay unless all is set.</summary>
		internal static void DestroyScene(bool all)
		{
			foreach (var go in RootObjects())
				if (all || !go.dontDestroyOnLoad)
					go.DestroyNow();
		}

		static void DestroyAll()
		{
			DestroyScene(true);
			foreach (var so in ScriptableObject.live.ToArray())
				so.DestroyNow();
		}

		/// <summary>Starts over as a new run would: an empty scene, time at zero, prefs read again (for tests).</summary>
		public static void Reset()
		{
			DestroyAll();
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			endOfFrame.Clear();
			Stepping = false;
			Resources.Clear();
			Coroutines.Clear();
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			PlayerPrefs.Reload();
			Application.isQuitting = false;
		}

		#endregion
	}
}
