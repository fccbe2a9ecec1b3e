// Stands in for the Unity engine: Unity's serialization rules (which fields are kept) and Object.Instantiate's
// copy of a GameObject tree or an asset, references inside the copy pointing into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class SerializationRules
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

		/// <summary>Public or [SerializeField], not static, const, readonly or [NonSerialized], of a type Unity serializes.</summary>
		internal static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] fields;
			if (cache.TryGetValue(type, out fields))
				return fields;
			var list = new List<FieldInfo>();
			var names = new HashSet<string>();
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				// Engine data types (Vector3, AnimationCurve...) keep every field; engine objects' own
				// bookkeeping (a component's game object...) is no serialized data, only what a stand-in marks
				// [SerializeField] (an animator controller's states).
				bool engine = t.Assembly == typeof(Object).Assembly;
				bool engineObject = engine && typeof(Object).IsAssignableFrom(t);
				foreach (var f in t.GetFields(Declared))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || f.IsDefined(typeof(CompilerGeneratedAttribute)))
						continue;
					if (engineObject ? !f.IsDefined(typeof(SerializeField), true) : !engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
						continue;
					if (!IsSerializable(f.FieldType) || !names.Add(f.Name))
						continue;
					list.Add(f);
				}
			}
			fields = list.ToArray();
			cache[type] = fields;
			return fields;
		}

		internal static bool IsSerializable(Type type, bool inCollection = false)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string))
				return true;
			if (typeof(Object).IsAssignableFrom(type))
				return true;
			if (type.IsArray)
				return !inCollection && type.GetArrayRank() == 1 && IsSerializable(type.GetElementType(), true);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return !inCollection && IsSerializable(type.GetGenericArguments()[0], true);
			if (type.IsAbstract || type.IsInterface || type.IsGenericType || typeof(Delegate).IsAssignableFrom(type))
				return false;
			return type.IsSerializable || (type.Assembly == typeof(Object).Assembly && type.IsValueType);
		}

		/// <summary>A deep copy by Unity's rules: Objects are references (remapped), the rest are values.</summary>
		internal static object Copy(object value, Type type, Func<Object, Object> remap, int depth = 0)
		{
			if (typeof(Object).IsAssignableFrom(type))
				return value == null ? null : remap((Object)value);
			if (type.IsPrimitive || type.IsEnum || type == typeof(string))
				return value;
			if (depth > 10)
				return null;
			if (type.IsArray)
			{
				var source = (Array)value ?? Array.CreateInstance(type.GetElementType(), 0);
				var array = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
					array.SetValue(Copy(source.GetValue(i), type.GetElementType(), remap, depth + 1), i);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var element = type.GetGenericArguments()[0];
				var list = (IList)Activator.CreateInstance(type);
				if (value != null)
					foreach (var item in (IList)value)
						list.Add(Copy(item, element, remap, depth + 1));
				return list;
			}
			var copy = New(type);
			if (value != null)
				CopyFields(value, copy, type, remap, depth + 1);
			return copy;
		}

		/// <summary>A new serializable value: by its parameterless constructor, else with no constructor run, as Unity makes it.</summary>
		internal static object New(Type type)
		{
			return type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
		}

		internal static void CopyFields(object source, object target, Type type, Func<Object, Object> remap, int depth = 0)
		{
			foreach (var f in Fields(type))
				f.SetValue(target, Copy(f.GetValue(source), f.FieldType, remap, depth));
		}
	}

	internal static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			var go = original as GameObject ?? (original as Component)?.gameObject;
			if (go != null)
			{
				var map = new Dictionary<Object, Object>();
				var clone = CloneTree(go, map, parent, worldSpace, position, rotation);
				return original is GameObject ? clone : map[original];
			}
			var copy = (Object)Activator.CreateInstance(original.GetType(), true);
			if (original is ScriptableObject)
				SerializationRules.CopyFields(original, copy, original.GetType(), o => o);
			else
				CopyAllFields(original, copy);
			copy.name = original.name + "(Clone)";
			var so = copy as ScriptableObject;
			if (so != null)
				so.Loaded();
			return copy;
		}

		static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };

		/// <summary>Every field of an engine object (a stand-in Renderer, Material...), its bases' bookkeeping left out.</summary>
		static void CopyAllFields(object source, object target)
		{
			for (var t = source.GetType(); !engineBases.Contains(t); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly)
						f.SetValue(target, f.GetValue(source));
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			// The copy is built inactive, so Awake and OnEnable come once every field is in place.
			var root = new GameObject(source.name + "(Clone)", false);
			CopyObject(source, root, map);
			foreach (var child in source.transform.children)
				CloneChild(child.gameObject, root.transform, map);
			foreach (var pair in map.ToArray())
				CopyComponentFields(pair.Key, pair.Value, map);
			var t = root.transform;
			if (parent != null)
				t.SetParent(parent, false);
			if (position.HasValue)
			{
				t.position = position.Value;
				t.rotation = rotation.Value;
			}
			else if (parent != null && worldSpace)
			{
				t.position = source.transform.position;
				t.rotation = source.transform.rotation;
			}
			root.SetActive(source.activeSelf);
			return root;
		}

		static void CloneChild(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var clone = new GameObject(source.name, source.activeSelf);
			clone.transform.SetParent(parent, false);
			CopyObject(source, clone, map);
			foreach (var child in source.transform.children)
				CloneChild(child.gameObject, clone.transform, map);
		}

		static void CopyObject(GameObject source, GameObject clone, Dictionary<Object, Object> map)
		{
			clone.layer = source.layer;
			clone.tag = source.tag;
			clone.hideFlags = source.hideFlags;
			map[source] = clone;
			foreach (var c in source.components)
			{
				if (c.destroyed)
					continue;
				map[c] = clone.AddComponentInternal(c.GetType(), false);
			}
			var t = clone.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
		}

		static void CopyComponentFields(Object source, Object clone, Dictionary<Object, Object> map)
		{
			var behaviour = source as Behaviour;
			if (behaviour != null)
				((Behaviour)clone).SetEnabledSilently(behaviour.enabled);
			if (source is Component && !(source is Transform))
			{
				Object mapped;
				Func<Object, Object> remap = o => map.TryGetValue(o, out mapped) ? mapped : o;
				if (source.GetType().Assembly == typeof(Object).Assembly)
					CopyAllFields(source, clone);
				else
					SerializationRules.CopyFields(source, clone, source.GetType(), remap);
			}
		}
	}
}
