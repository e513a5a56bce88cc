// Stand-in for the File Based Player Prefs asset (outside code that can't be had), written from
// the game's calls: typed keys kept in one save file, written at each change when AutoSaveData is
// set, its bytes mixed with EncryptionSecret when ScrambleSaveData is set.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

public class FBPPConfig
{
    public string SaveFileName;
    public string SaveFilePath;
    public bool AutoSaveData;
    public bool ScrambleSaveData;
    public string EncryptionSecret;
}

public static class FBPP
{
    class Data
    {
        public Dictionary<string, bool> Bools { get; set; } = new Dictionary<string, bool>();
        public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
        public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
        public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
    }

    static FBPPConfig config;
    static Data data = new Data();

    static string FilePath => Path.Combine(config.SaveFilePath, config.SaveFileName);

    /// <summary>Loads the save file when there is one.</summary>
    public static void Start(FBPPConfig newConfig)
    {
        config = newConfig;
        data = File.Exists(FilePath) ? JsonSerializer.Deserialize<Data>(Scramble(File.ReadAllBytes(FilePath))) : new Data();
    }

    /// <summary>Reversible, and no stronger than that: each byte is mixed with the secret's.</summary>
    static byte[] Scramble(byte[] bytes)
    {
        if (!config.ScrambleSaveData) return bytes;
        byte[] secret = Encoding.UTF8.GetBytes(config.EncryptionSecret);
        return bytes.Select((b, i) => (byte)(b ^ secret[i % secret.Length])).ToArray();
    }

    static void Save() => File.WriteAllBytes(FilePath, Scramble(JsonSerializer.SerializeToUtf8Bytes(data)));

    static T Get<T>(Dictionary<string, T> values, string key, T defaultValue) => values.TryGetValue(key, out T v) ? v : defaultValue;

    static void Set<T>(Dictionary<string, T> values, string key, T value)
    {
        values[key] = value;
        if (config.AutoSaveData) Save();
    }

    public static bool GetBool(string key, bool defaultValue = false) => Get(data.Bools, key, defaultValue);
    public static int GetInt(string key, int defaultValue = 0) => Get(data.Ints, key, defaultValue);
    public static float GetFloat(string key, float defaultValue = 0) => Get(data.Floats, key, defaultValue);
    public static string GetString(string key, string defaultValue = "") => Get(data.Strings, key, defaultValue);
    public static void SetBool(string key, bool value) => Set(data.Bools, key, value);
    public static void SetInt(string key, int value) => Set(data.Ints, key, value);
    public static void SetFloat(string key, float value) => Set(data.Floats, key, value);
    public static void SetString(string key, string value) => Set(data.Strings, key, value);

    public static bool HasKey(string key) =>
        data.Bools.ContainsKey(key) || data.Ints.ContainsKey(key) || data.Floats.ContainsKey(key) || data.Strings.ContainsKey(key);

    public static void DeleteAll()
    {
        data = new Data();
        if (config.AutoSaveData) Save();
    }
}
