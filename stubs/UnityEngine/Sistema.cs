// Stand-in for the Unity engine (UnityEngine): Application, Debug (to the console), PlayerPrefs (kept
// in a file under Application.persistentDataPath) and JsonUtility (public fields, through
// System.Text.Json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, LinuxPlayer, Android, IPhonePlayer, WebGLPlayer }

    public static class Application
    {
        /// <summary>Set by the environment variable UNITY_PERSISTENT_DATA_PATH, else a folder in the home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "Jogo");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>
        /// Always LinuxPlayer in this stub, whereas Unity reports the platform that is actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { }
    }

    public static class PlayerPrefs
    {
        static string caminho;
        static Dictionary<string, JsonElement> valores;

        static Dictionary<string, JsonElement> Valores()
        {
            string c = Path.Combine(Application.persistentDataPath, "playerprefs.json");
            if (valores == null || c != caminho)
            {
                caminho = c;
                valores = File.Exists(c) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(c)) : new Dictionary<string, JsonElement>();
            }
            return valores;
        }

        static void Gravar(string chave, object valor)
        {
            Valores()[chave] = JsonSerializer.SerializeToElement(valor);
            // Writes the whole file on every set; Unity keeps preferences in memory and writes
            // them on PlayerPrefs.Save or on quit.
            File.WriteAllText(caminho, JsonSerializer.Serialize(valores));
        }

        public static bool HasKey(string key) => Valores().ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Valores().TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Valores().TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Valores().TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static void SetInt(string key, int value) => Gravar(key, value);
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions opcoes = new JsonSerializerOptions { IncludeFields = true };
        static readonly JsonSerializerOptions bonito = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        public static string ToJson(object obj, bool prettyPrint = false) => JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? bonito : opcoes);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, opcoes);

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            // Unity leaves fields that are absent from the JSON untouched, but here every public
            // instance field is copied from a freshly built object, so absent fields take that
            // object's defaults.
            object lido = JsonSerializer.Deserialize(json, objectToOverwrite.GetType(), opcoes);
            foreach (var campo in objectToOverwrite.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
                campo.SetValue(objectToOverwrite, campo.GetValue(lido));
        }
    }
}
