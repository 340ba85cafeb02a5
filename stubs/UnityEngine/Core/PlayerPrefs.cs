// Stand-in for Unity's PlayerPrefs (UnityEngine): kept in persistentDataPath/playerprefs.json.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Each value is stored as its type letter (f for float) followed by its text.
        internal static Dictionary<string, string> values;

        /// <summary>
        /// Unity keeps PlayerPrefs in platform storage such as the Windows registry; this stub
        /// writes one JSON file instead.
        /// </summary>
        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        private static Dictionary<string, string> Values =>
            values ??= File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();

        public static float GetFloat(string key, float defaultValue = 0f) =>
            Get(key, 'f') is { } v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetFloat(string key, float value) =>
            Values[key] = "f" + value.ToString("R", CultureInfo.InvariantCulture);

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));

        private static string Get(string key, char type) =>
            Values.TryGetValue(key, out var v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;
    }
}
