// Stand-in for the Unity engine (not the engine): PlayerPrefs, kept in a JSON file so that progress
// lasts from one start of the game to the next.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Int { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Float { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> String { get; set; } = new Dictionary<string, string>();
        }

        static string file = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "kart-racing", "playerprefs.json");
        static Store store;

        /// <summary>
        /// The host's part, not engine API: where the values are kept. Setting it reads them anew.
        /// </summary>
        public static string Path
        {
            get { return file; }
            set { file = value; store = null; }
        }

        static Store Values
        {
            get
            {
                if (store == null)
                    store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
                return store;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.Int.ContainsKey(key) || Values.Float.ContainsKey(key) || Values.String.ContainsKey(key);
        }

        static void DeleteKey(string key)
        {
            Values.Int.Remove(key);
            Values.Float.Remove(key);
            Values.String.Remove(key);
        }

        public static void SetInt(string key, int value) { DeleteKey(key); Values.Int[key] = value; }

        public static void SetFloat(string key, float value) { DeleteKey(key); Values.Float[key] = value; }

        public static void SetString(string key, string value) { DeleteKey(key); Values.String[key] = value; }

        /// <summary>
        /// A missing key, or one stored with another type, gives 0 or "".
        /// </summary>
        public static int GetInt(string key) { return Values.Int.TryGetValue(key, out int value) ? value : 0; }

        public static float GetFloat(string key) { return Values.Float.TryGetValue(key, out float value) ? value : 0f; }

        public static string GetString(string key) { return Values.String.TryGetValue(key, out string value) ? value : string.Empty; }

        public static void DeleteAll() { store = new Store(); }

        public static void Save()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(file)));
            File.WriteAllText(file, JsonSerializer.Serialize(Values));
        }
    }
}
