// Stands in for the Unity engine: finds and calls the messages (Awake, Update, OnClick...) of a MonoBehaviour by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The most derived method of that name, any visibility, with at most one parameter.</summary>
		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo method;
			if (cache.TryGetValue((type, name), out method))
				return method;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
			{
				foreach (var m in t.GetMethods(Flags))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !m.IsAbstract)
					{
						method = m;
						break;
					}
				if (method != null)
					break;
			}
			cache[(type, name)] = method;
			return method;
		}

		/// <summary>Calls the message on one object; a returned IEnumerator is started as a coroutine.</summary>
		internal static object Invoke(Object target, string name, object value = null, bool startRoutine = true)
		{
			var method = Find(target.GetType(), name);
			if (method == null)
				return null;
			var parameters = method.GetParameters();
			object[] args = new object[0];
			if (parameters.Length == 1)
			{
				var p = parameters[0].ParameterType;
				args = new[] { value ?? (p.IsValueType ? Activator.CreateInstance(p) : null) };
			}
			object result;
			try
			{
				result = method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
			var behaviour = target as MonoBehaviour;
			if (startRoutine && result is IEnumerator && behaviour != null)
				return Coroutines.Start(behaviour, (IEnumerator)result, name);
			return result;
		}

		/// <summary>Sends the message to every MonoBehaviour of an active object; true if one had it.</summary>
		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy)
				return false;
			bool received = false;
			foreach (var c in go.components.ToArray())
			{
				var behaviour = c as MonoBehaviour;
				if (behaviour == null || behaviour.destroyed || Find(behaviour.GetType(), name) == null)
					continue;
				received = true;
				Invoke(behaviour, name, value);
			}
			return received;
		}
	}
}
