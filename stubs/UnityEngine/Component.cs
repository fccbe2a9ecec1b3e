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

		public string tag { get { return gameObjectValue.tag; } set { gameObjectValue.tag = value; } }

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
		public Component GetComponent(string type) { return gameObjectValue.GetComponent(type); }
		public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return gameObjectValue.GetComponents(type); }
		public T[] GetComponents<T>() { return gameObjectValue.GetComponents<T>(); }
		public void GetComponents<T>(List<T> results) { gameObjectValue.GetComponents(results); }
		public Component GetComponentInChildren(Type t, bool includeInactive = false) { return gameObjectValue.GetComponentInChildren(t, includeInactive); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObjectValue.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) { return gameObjectValue.GetComponentsInChildren(t, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObjectValue.GetComponentsInChildren<T>(includeInactive); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { gameObjectValue.GetComponentsInChildren(includeInactive, result); }
		public void GetComponentsInChildren<T>(List<T> results) { gameObjectValue.GetComponentsInChildren(results); }
		public Component GetComponentInParent(Type t) { return gameObjectValue.GetComponentInParent(t); }
		public T GetComponentInParent<T>() { return gameObjectValue.GetComponentInParent<T>(); }
		public Component[] GetComponentsInParent(Type t, bool includeInactive = false) { return gameObjectValue.GetComponentsInParent(t, includeInactive); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return gameObjectValue.GetComponentsInParent<T>(includeInactive); }
		public void GetComponentsInParent<T>(bool includeInactive, List<T> results) { gameObjectValue.GetComponentsInParent(includeInactive, results); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObjectValue.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObjectValue.BroadcastMessage(methodName, parameter, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObjectValue.BroadcastMessage(methodName, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObjectValue.SendMessageUpwards(methodName, value, options); }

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

		public bool useGUILayout { get; set; } = true;

		public static void print(object message) { Debug.Log(message); }

		#region Coroutines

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

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var routine = Messages.Invoke(this, methodName, value, false) as IEnumerator;
			if (routine == null)
				return null;
			return Coroutines.Start(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, c => c.Routine == routine); }
		public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, c => c == routine); }
		public void StopCoroutine(string methodName) { Coroutines.Stop(this, c => c.MethodName == methodName); }
		public void StopAllCoroutines() { Coroutines.Stop(this, c => true); }

		#endregion

		#region Invoke

		public void Invoke(string methodName, float time) { Invokes.Add(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Invokes.Add(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Invokes.Cancel(this, null); }
		public void CancelInvoke(string methodName) { Invokes.Cancel(this, methodName); }
		public bool IsInvoking() { return Invokes.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Invokes.IsInvoking(this, methodName); }

		#endregion
	}
}
