// Stands in for the Unity engine: GameObject, its components, activation and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool dontDestroyOnLoad;
		/// <summary>A prefab or other asset: never active in a scene, gets no messages.</summary>
		internal bool isAsset;
		/// <summary>The activation the last refresh saw, so messages are sent once per change.</summary>
		internal bool wasActiveInHierarchy;
		bool activeSelfValue = true;
		Transform transformValue;

		public GameObject(string name) : this(name, new Type[0]) { }

		/// <summary>Made with its activeSelf already set, so a copy under construction gets no messages.</summary>
		internal GameObject(string name, bool active) : this(name, active, new Type[0]) { }

		public GameObject(string name, params Type[] components) : this(name, true, components) { }

		GameObject(string name, bool active, Type[] components)
		{
			this.name = name;
			activeSelfValue = active;
			FrameLoop.Register(this);
			AddComponentInternal(typeof(Transform), false);
			wasActiveInHierarchy = activeInHierarchy;
			foreach (var type in components)
				AddComponent(type);
		}

		public Transform transform { get { return transformValue; } }

		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// Any int is kept here, while Unity accepts only layers 0 to 31 and reports an error for
		/// others.
		/// </summary>
		public int layer { get; set; }

		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isAsset || !activeSelfValue)
					return false;
				var parent = transformValue != null ? transformValue.parent : null;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				return;
			activeSelfValue = value;
			FrameLoop.RefreshActivation(this);
		}

		/// <summary>
		/// A tag that is not defined simply gives false here, where Unity reports that the tag is
		/// not defined.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		#region Components

		public Component AddComponent(Type componentType)
		{
			return AddComponentInternal(componentType, true);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponentInternal(Type componentType, bool sendMessages)
		{
			if (componentType == typeof(RectTransform) && !(transformValue is RectTransform) && transformValue != null)
				return ReplaceTransform();
			if (typeof(Transform).IsAssignableFrom(componentType) && transformValue != null)
				return transformValue;
			var component = (Component)Activator.CreateInstance(componentType, true);
			component.gameObjectValue = this;
			components.Add(component);
			if (component is Transform)
				transformValue = (Transform)component;
			FrameLoop.Register(component);
			if (!sendMessages)
				return component;
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
					if (required != null && GetComponent(required) == null)
						AddComponentInternal(required, true);
			FrameLoop.RefreshComponent(component);
			return component;
		}

		Component ReplaceTransform()
		{
			var old = transformValue;
			var rect = new RectTransform { gameObjectValue = this };
			rect.CopyFrom(old);
			components[components.IndexOf(old)] = rect;
			transformValue = rect;
			FrameLoop.Register(rect);
			return rect;
		}

		internal void RemoveComponent(Component component)
		{
			components.Remove(component);
		}

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component[] GetComponents(Type type)
		{
			return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}

		public T[] GetComponents<T>()
		{
			return GetComponents(typeof(T)).Cast<T>().ToArray();
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			results.AddRange(GetComponents<T>());
		}

		public Component GetComponentInChildren(Type type, bool includeInactive = false)
		{
			return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var result = new List<Component>();
			CollectInChildren(type, includeInactive, result);
			return result.ToArray();
		}

		void CollectInChildren(Type type, bool includeInactive, List<Component> result)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			result.AddRange(GetComponents(type));
			foreach (var child in transformValue.children.ToArray())
				child.gameObject.CollectInChildren(type, includeInactive, result);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			results.AddRange(GetComponentsInChildren<T>(includeInactive));
		}

		public Component GetComponentInParent(Type type)
		{
			return GetComponentsInParent(type).FirstOrDefault();
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
		{
			var result = new List<Component>();
			for (var t = transformValue; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy)
					result.AddRange(t.gameObject.GetComponents(type));
			return result.ToArray();
		}

		#endregion

		#region Messages

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			BroadcastMessage(methodName, null, options);
		}

		bool Broadcast(string methodName, object parameter)
		{
			bool received = Messages.Send(this, methodName, parameter);
			foreach (var child in transformValue.children.ToArray())
				received |= child.gameObject.Broadcast(methodName, parameter);
			return received;
		}

		#endregion

		#region Find

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				var path = name.TrimStart('/');
				var first = path.Split('/')[0];
				foreach (var root in FrameLoop.SceneObjects().Where(g => g.transform.parent == null && g.activeInHierarchy && g.name == first))
				{
					var found = path.Length == first.Length ? root.transform : root.transform.Find(path.Substring(first.Length + 1));
					if (found != null && found.gameObject.activeInHierarchy)
						return found.gameObject;
				}
				return null;
			}
			return FrameLoop.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}

		#endregion

		internal override void DestroyNow()
		{
			if (destroyed)
				return;
			foreach (var child in transformValue.children.ToArray())
				child.gameObject.DestroyNow();
			bool wasActive = activeInHierarchy;
			foreach (var c in components.ToArray())
				FrameLoop.DestroyComponent(c, wasActive);
			if (transformValue.parent != null)
				transformValue.parent.children.Remove(transformValue);
			base.DestroyNow();
			transformValue.destroyed = true;
			FrameLoop.Unregister(this);
		}
	}
}
