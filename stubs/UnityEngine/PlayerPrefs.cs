// Stands in for the Unity engine: PlayerPrefs, kept in memory and written to PlayerPrefs.json in
// Application.persistentDataPath on Save and on quit, so a saved game is there at the next start.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Values stay in memory until Save writes them all. If Application.persistentDataPath changes,
	/// the next access reads that path's file, and values not yet saved are dropped; Unity's
	/// PlayerPrefs has no such tie to that path.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				var path = FilePath;
				if (values == null || loadedFrom != path)
				{
					values = Read(path);
					loadedFrom = path;
				}
				return values;
			}
		}

		static Dictionary<string, object> Read(string path)
		{
			var result = new Dictionary<string, object>();
			if (!File.Exists(path))
				return result;
			using (var doc = JsonDocument.Parse(File.ReadAllText(path)))
			{
				foreach (var entry in doc.RootElement.EnumerateObject())
				{
					var typed = entry.Value.EnumerateObject().GetEnumerator();
					typed.MoveNext();
					var kind = typed.Current;
					if (kind.Name == "int")
						result[entry.Name] = kind.Value.GetInt32();
					else if (kind.Name == "float")
						result[entry.Name] = kind.Value.GetSingle();
					else
						result[entry.Name] = kind.Value.GetString();
				}
			}
			return result;
		}

		public static void Save()
		{
			var path = FilePath;
			var data = Values;
			using (var stream = File.Create(path))
			using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
			{
				writer.WriteStartObject();
				foreach (var entry in data)
				{
					writer.WriteStartObject(entry.Key);
					if (entry.Value is int)
						writer.WriteNumber("int", (int)entry.Value);
					else if (entry.Value is float)
						writer.WriteNumber("float", (float)entry.Value);
					else
						writer.WriteString("string", (string)entry.Value);
					writer.WriteEndObject();
				}
				writer.WriteEndObject();
			}
		}

		/// <summary>Forgets what is in memory, so the next read comes from the file, as at a new start.</summary>
		internal static void Reload() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? string.Empty; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}
	}
}
