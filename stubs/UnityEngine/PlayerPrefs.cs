// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in a JSON file (TAXI_PREFS) so values survive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        /// <summary>The JSON file the prefs live in (TAXI_PREFS, default "PlayerPrefs.json").</summary>
        public static string FilePath { get; set; } = ReadPath();

        static string ReadPath()
        {
            string path = Environment.GetEnvironmentVariable("TAXI_PREFS");
            return string.IsNullOrEmpty(path) ? "PlayerPrefs.json" : path;
        }

        // The values of FilePath, read again when FilePath changes.
        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    Load();
                }
                return values;
            }
        }

        /// <summary>Reads the file again (ints and strings; a missing file is empty prefs).</summary>
        internal static void Load()
        {
            values = new Dictionary<string, object>();
            loadedFrom = FilePath;
            if (!File.Exists(FilePath))
            {
                return;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
                {
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    {
                        int number;
                        // Only strings and whole 32-bit numbers are loaded, and this stub has no
                        // GetFloat or SetFloat, both of which Unity's PlayerPrefs has.
                        if (p.Value.ValueKind == JsonValueKind.String)
                        {
                            values[p.Name] = p.Value.GetString();
                        }
                        else if (p.Value.ValueKind == JsonValueKind.Number && p.Value.TryGetInt32(out number))
                        {
                            values[p.Name] = number;
                        }
                    }
                }
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is IOException)
            {
                Debug.LogError("PlayerPrefs file " + FilePath + " could not be read: " + e.Message);
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Writes the file on every change, unlike Unity, which keeps changes in memory until
            // Save is called or the game quits normally; DeleteKey and DeleteAll write at once in
            // the same way.
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? string.Empty;
            Save();
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                Save();
            }
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        /// <summary>Writes the prefs to FilePath (every Set and Delete also does).</summary>
        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
