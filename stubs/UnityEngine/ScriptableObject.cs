// Stands in for the Unity engine: ScriptableObject, a data asset that gets Awake, OnEnable, OnDisable and OnDestroy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		internal static readonly List<ScriptableObject> live = new List<ScriptableObject>();

		public static ScriptableObject CreateInstance(Type type)
		{
			var instance = (ScriptableObject)Activator.CreateInstance(type, true);
			instance.Loaded();
			return instance;
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		/// <summary>Sends Awake and OnEnable, as Unity does when it creates or loads the asset.</summary>
		internal void Loaded()
		{
			live.Add(this);
			Messages.Invoke(this, "Awake");
			Messages.Invoke(this, "OnEnable");
		}

		internal override void DestroyNow()
		{
			if (destroyed)
				return;
			Messages.Invoke(this, "OnDisable");
			Messages.Invoke(this, "OnDestroy");
			live.Remove(this);
			base.DestroyNow();
		}
	}
}
