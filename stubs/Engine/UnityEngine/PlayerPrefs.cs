// Stand-in for the engine's saved preferences (UnityEngine.PlayerPrefs): a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (s_values == null)
				{
					s_values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				}
				return s_values;
			}
		}

		// 다음에 읽을 때 파일에서 다시 (read the file again on next use)
		internal static void Unload() { s_values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			JsonElement value;
			return Values.TryGetValue(key, out value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			JsonElement value;
			return Values.TryGetValue(key, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			// Every SetInt, SetString and DeleteKey writes the whole file at once in this stub,
			// while Unity keeps changes in memory until Save is called or the player quits.
			Save();
		}

		public static void SetString(string key, string value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}
}
