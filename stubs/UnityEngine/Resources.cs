// Stands in for the Unity engine: Resources, which reads the game's JSON assets (src/Resources, copied beside the
// program) into ScriptableObjects and prefabs with Unity's serialization rules.
//
// An asset file is one JSON object: "$type" names the class, the other members are its serialized fields.
// A reference to another asset is its Resources path ("Data/Animals"); "path#name" or "#name" is a sub-asset
// listed under "$subAssets" of that file. A prefab has "$type": "UnityEngine.GameObject", "name", "active",
// "layer", "tag", "localPosition", "localRotation", "localScale", "components" (each with "$type" and fields)
// and "children"; inside a prefab "./Child/Path" is one of its objects and "./Child/Path:Type" a component.
// Art that is not there (sprites, textures, clips, fonts) loads as a blank placeholder of the asked type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly Dictionary<string, Dictionary<string, Object>> subAssetsOf = new Dictionary<string, Dictionary<string, Object>>();

		/// <summary>Where the assets are read from; the Resources folder beside the program unless set.</summary>
		public static string RootFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (!loaded.TryGetValue(path, out asset) || !asset)
			{
				asset = new AssetReader(path).Read();
				// A missing asset of an engine art or media type comes back as a new blank object
				// named after the last part of the path, and it is cached like a read asset;
				// Unity's Resources.Load gives null for any missing asset.
				if (asset == null && IsPlaceholderType(systemTypeInstance))
				{
					asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
					asset.name = Path.GetFileName(path);
				}
				if (asset == null)
					return null;
				loaded[path] = asset;
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			var folder = Path.Combine(RootFolder, path);
			// Only a folder is read here, so the path of a single asset gives an empty array;
			// Unity's LoadAll also takes such a path and returns that asset with its sub-assets.
			if (!Directory.Exists(folder))
				return new T[0];
			return Directory.GetFiles(folder, "*.json", SearchOption.AllDirectories)
				.Select(f => Load<T>(Path.ChangeExtension(Path.GetRelativePath(RootFolder, f), null).Replace('\\', '/')))
				.Where(a => a != null).ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Nothing is unloaded and the cache is kept, and the operation comes back already
			// done; Unity unloads assets nothing references and finishes over later frames.
			return new AsyncOperation { isDone = true, progress = 1f };
		}

		internal static void Clear()
		{
			loaded.Clear();
			subAssetsOf.Clear();
		}

		/// <summary>Engine art and media types (no GameObject, component or ScriptableObject) stand blank when missing.</summary>
		static bool IsPlaceholderType(Type type)
		{
			return type.Assembly == typeof(Object).Assembly && !type.IsAbstract && type != typeof(Object) && type != typeof(GameObject)
				&& !typeof(Component).IsAssignableFrom(type) && !typeof(ScriptableObject).IsAssignableFrom(type);
		}

		/// <summary>Finds a type by its full name in any loaded assembly.</summary>
		internal static Type FindType(string fullName)
		{
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				var type = assembly.GetType(fullName);
				if (type != null)
					return type;
			}
			return null;
		}

		/// <summary>Reads one asset file, with its sub-assets and, for a prefab, its objects.</summary>
		sealed class AssetReader
		{
			readonly string path;
			readonly Dictionary<string, Object> subAssets = new Dictionary<string, Object>();
			readonly List<Action> fixups = new List<Action>();
			GameObject prefabRoot;

			public AssetReader(string path) { this.path = path; }

			public Object Read()
			{
				var file = Path.Combine(RootFolder, path + ".json");
				if (!File.Exists(file))
					return null;
				using (var doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
				{
					var root = doc.RootElement;
					JsonElement subs;
					var created = new List<KeyValuePair<Object, JsonElement>>();
					if (root.TryGetProperty("$subAssets", out subs))
						foreach (var sub in subs.EnumerateArray())
						{
							var asset = Create(sub);
							subAssets[asset.name] = asset;
							created.Add(new KeyValuePair<Object, JsonElement>(asset, sub));
						}
					var main = Create(root);
					if (string.IsNullOrEmpty(main.name))
						main.name = Path.GetFileName(path);
					loaded[path] = main;
					subAssetsOf[path] = subAssets;
					created.Insert(0, new KeyValuePair<Object, JsonElement>(main, root));
					foreach (var pair in created)
						if (!(pair.Key is GameObject))
							Fill(pair.Key, pair.Value);
					foreach (var fixup in fixups)
						fixup();
					foreach (var pair in created)
						(pair.Key as ScriptableObject)?.Loaded();
					return main;
				}
			}

			Object Create(JsonElement element)
			{
				var typeName = element.GetProperty("$type").GetString();
				var type = FindType(typeName);
				if (type == null)
					throw new InvalidDataException("Resources/" + path + ": no type " + typeName);
				if (type == typeof(GameObject))
				{
					prefabRoot = CreatePrefab(element, null);
					return prefabRoot;
				}
				var asset = (Object)Activator.CreateInstance(type, true);
				JsonElement name;
				if (element.TryGetProperty("name", out name))
					asset.name = name.GetString();
				return asset;
			}

			GameObject CreatePrefab(JsonElement element, Transform parent)
			{
				JsonElement value;
				var go = new GameObject(element.TryGetProperty("name", out value) ? value.GetString() : Path.GetFileName(path), false);
				if (parent == null)
					go.isAsset = true;
				go.transform.SetParent(parent, false);
				if (element.TryGetProperty("layer", out value)) go.layer = value.GetInt32();
				if (element.TryGetProperty("tag", out value)) go.tag = value.GetString();
				if (element.TryGetProperty("localPosition", out value)) go.transform.localPosition = (Vector3)ReadValue(value, typeof(Vector3));
				if (element.TryGetProperty("localRotation", out value)) go.transform.localRotation = (Quaternion)ReadValue(value, typeof(Quaternion));
				if (element.TryGetProperty("localScale", out value)) go.transform.localScale = (Vector3)ReadValue(value, typeof(Vector3));
				if (element.TryGetProperty("components", out value))
					foreach (var c in value.EnumerateArray())
					{
						var type = FindType(c.GetProperty("$type").GetString());
						if (type == null)
							throw new InvalidDataException("Resources/" + path + ": no type " + c.GetProperty("$type").GetString());
						var component = go.AddComponentInternal(type, false);
						var element2 = c;
						fixups.Insert(0, () => Fill(component, element2));
					}
				if (element.TryGetProperty("children", out value))
					foreach (var child in value.EnumerateArray())
						CreatePrefab(child, go.transform);
				bool active = !element.TryGetProperty("active", out value) || value.GetBoolean();
				if (active)
					go.SetActive(true);
				return go;
			}

			void Fill(object target, JsonElement element)
			{
				var type = target.GetType();
				JsonElement enabled;
				if (target is Behaviour && element.TryGetProperty("enabled", out enabled))
					((Behaviour)target).SetEnabledSilently(enabled.GetBoolean());
				foreach (var field in SerializationRules.Fields(type))
				{
					JsonElement value;
					if (element.TryGetProperty(field.Name, out value) || TryFormerName(field, element, out value))
						field.SetValue(target, ReadValue(value, field.FieldType));
					else if (field.FieldType == typeof(string) && field.GetValue(target) == null)
						field.SetValue(target, string.Empty); // Unity reads a string it has no value for as empty
				}
			}

			static bool TryFormerName(FieldInfo field, JsonElement element, out JsonElement value)
			{
				foreach (Serialization.FormerlySerializedAsAttribute former in field.GetCustomAttributes(typeof(Serialization.FormerlySerializedAsAttribute), false))
					if (element.TryGetProperty(former.oldName, out value))
						return true;
				value = default(JsonElement);
				return false;
			}

			object ReadValue(JsonElement value, Type type)
			{
				if (typeof(Object).IsAssignableFrom(type))
					return value.ValueKind == JsonValueKind.Null ? null : Reference(value.GetString(), type);
				if (value.ValueKind == JsonValueKind.Null)
					return type.IsValueType ? Activator.CreateInstance(type) : null;
				if (type == typeof(string))
					return value.GetString();
				if (type == typeof(bool))
					return value.GetBoolean();
				if (type.IsEnum)
					return value.ValueKind == JsonValueKind.String ? Enum.Parse(type, value.GetString()) : Enum.ToObject(type, value.GetInt64());
				if (type.IsPrimitive)
					return Convert.ChangeType(type == typeof(char) ? (object)value.GetString()[0] : value.GetDouble(), type);
				if (type.IsArray)
				{
					var items = value.EnumerateArray().Select(v => ReadValue(v, type.GetElementType())).ToArray();
					var array = Array.CreateInstance(type.GetElementType(), items.Length);
					for (int i = 0; i < items.Length; i++)
						array.SetValue(items[i], i);
					return array;
				}
				if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				{
					var list = (IList)Activator.CreateInstance(type);
					foreach (var v in value.EnumerateArray())
						list.Add(ReadValue(v, type.GetGenericArguments()[0]));
					return list;
				}
				var instance = SerializationRules.New(type);
				foreach (var field in SerializationRules.Fields(type))
				{
					JsonElement member;
					if (value.TryGetProperty(field.Name, out member))
						field.SetValue(instance, ReadValue(member, field.FieldType));
				}
				return instance;
			}

			Object Reference(string reference, Type type)
			{
				if (reference.StartsWith("./") || reference == ".")
					return PrefabReference(reference, type);
				int hash = reference.IndexOf('#');
				if (hash < 0)
					return Load(reference, type);
				var file = reference.Substring(0, hash);
				var name = reference.Substring(hash + 1);
				if (file.Length == 0 || file == path)
				{
					Object sub;
					return subAssets.TryGetValue(name, out sub) ? sub : null;
				}
				Load(file, typeof(Object));
				Dictionary<string, Object> others;
				Object other;
				return subAssetsOf.TryGetValue(file, out others) && others.TryGetValue(name, out other) && type.IsInstanceOfType(other) ? other : null;
			}

			Object PrefabReference(string reference, Type type)
			{
				var parts = reference.Split(':');
				var objectPath = parts[0] == "." ? "" : parts[0].Substring(2);
				var target = objectPath.Length == 0 ? prefabRoot.transform : prefabRoot.transform.Find(objectPath);
				if (target == null)
					return null;
				if (parts.Length > 1)
					return target.gameObject.components.FirstOrDefault(c => c.GetType().Name == parts[1] || c.GetType().FullName == parts[1]);
				return type == typeof(GameObject) || type == typeof(Object) ? target.gameObject : target.GetComponent(type);
			}
		}
	}
}
