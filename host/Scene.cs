// Builds scene objects the way Unity loads a scene: each object is made inactive, its components added and their
// serialized fields filled (a field a scene leaves unset gets Unity's default: an empty string, array or list, a
// new serializable value), and only then activated, so Awake sees the filled fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Scene
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>A root object, inactive until Activate.</summary>
		public static GameObject Root(string name)
		{
			var go = new GameObject(name);
			go.SetActive(false);
			return go;
		}

		public static GameObject Child(GameObject parent, string name)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			return go;
		}

		/// <summary>Adds the component with its serialized fields filled, then the given ones set by name.</summary>
		public static T Add<T>(GameObject go, params object[] namesAndValues) where T : Component
		{
			var component = go.GetComponent<T>() ?? go.AddComponent<T>();
			FillDefaults(component);
			for (int i = 0; i < namesAndValues.Length; i += 2)
				Set(component, (string)namesAndValues[i], namesAndValues[i + 1]);
			return component;
		}

		public static void Set(object target, string fieldName, object value)
		{
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				var field = type.GetField(fieldName, Fields | BindingFlags.DeclaredOnly);
				if (field != null)
				{
					field.SetValue(target, value);
					return;
				}
			}
			throw new ArgumentException(target.GetType().Name + " has no field " + fieldName);
		}

		public static void Activate(params GameObject[] roots)
		{
			foreach (var root in roots)
				root.SetActive(true);
		}

		static void FillDefaults(object target)
		{
			for (var type = target.GetType(); type != null && type.Assembly != typeof(GameObject).Assembly; type = type.BaseType)
				foreach (var field in type.GetFields(Fields | BindingFlags.DeclaredOnly))
				{
					if (field.IsStatic || field.IsInitOnly || field.IsNotSerialized || field.GetValue(target) != null)
						continue;
					if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), true))
						continue;
					var value = DefaultOf(field.FieldType);
					if (value != null)
						field.SetValue(target, value);
				}
		}

		static object DefaultOf(Type type)
		{
			if (type == typeof(string))
				return string.Empty;
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(type);
			if (type.IsClass && !type.IsAbstract && type.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom(type)
				&& !typeof(IEnumerable).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				var value = Activator.CreateInstance(type);
				FillDefaults(value);
				return value;
			}
			return null;
		}
	}
}
