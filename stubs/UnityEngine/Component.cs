// Stands in for the Unity engine: Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectValue;
		/// <summary>Set once the engine has sent Awake.</summary>
		internal bool awoken;

		public GameObject gameObject { get { return gameObjectValue; } }

		public Transform transform { get { return gameObjectValue.transform; } }

		internal override string GetName() { return gameObjectValue != null ? gameObjectValue.name : base.GetName(); }

		internal override void SetName(string value)
		{
			if (gameObjectValue != null)
				gameObjectValue.name = value;
			else
				base.SetName(value);
		}

		public bool CompareTag(string tag) { return gameObjectValue.CompareTag(tag); }

		public Component GetComponent(Type type) { return gameObjectValue.GetComponent(type); }
		public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return gameObjectValue.GetComponents(type); }
		public T[] GetComponents<T>() { return gameObjectValue.GetComponents<T>(); }
		public void GetComponents<T>(List<T> results) { gameObjectValue.GetComponents(results); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObjectValue.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { return gameObjectValue.GetComponentsInChildren(t, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObjectValue.GetComponentsInChildren<T>(includeInactive); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { gameObjectValue.GetComponentsInChildren(includeInactive, result); }
		public T GetComponentInParent<T>() { return gameObjectValue.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObjectValue.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, options); }

		internal override void DestroyNow()
		{
			if (destroyed || gameObjectValue == null)
			{
				base.DestroyNow();
				return;
			}
			FrameLoop.DestroyComponent(this, gameObjectValue.activeInHierarchy);
		}
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		/// <summary>Set between the OnEnable and the OnDisable the engine sent.</summary>
		internal bool enableSent;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value)
					return;
				enabledValue = value;
				FrameLoop.RefreshComponent(this);
			}
		}

		internal void SetEnabledSilently(bool value) { enabledValue = value; }

		public bool isActiveAndEnabled { get { return enabledValue && gameObjectValue != null && gameObjectValue.activeInHierarchy && !destroyed; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		#region Coroutines

		/// <summary>
		/// This stub has only the IEnumerator form of StartCoroutine and the Coroutine form of
		/// StopCoroutine; Unity also takes a method name for both, and has StopAllCoroutines.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (!gameObjectValue.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutines.Start(this, routine, null);
		}

		public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, c => c == routine); }

		#endregion
	}
}
