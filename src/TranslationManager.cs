using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Persistent singleton giving each text key in a language, from the table in StreamingAssets: a
/// header row of language keys, then one row a key, tab-separated.
/// </summary>
public class TranslationManager : MonoBehaviour
{
    public static TranslationManager instance;

    private static Dictionary<string, Dictionary<string, string>> translations;

    // MenuManager saves this key at each language change; DeleteSave wipes it.
    public string SelectedLanguage { get => FBPP.GetString("selectedLanguage", "english"); set => FBPP.SetString("selectedLanguage", value); }

    private void Awake()
    {
        // The first instance survives scene loads; any later copy destroys itself.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(instance);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The table is read on the first call and kept.
    /// </summary>
    public string LoadTranslationData(string key, string language)
    {
        if (translations == null)
        {
            translations = new Dictionary<string, Dictionary<string, string>>();
            string[] lines = File.ReadAllLines(Application.streamingAssetsPath + "/Translations.tsv");
            string[] languages = lines[0].Split('\t');
            for (int i = 1; i < lines.Length; i++)
            {
                string[] texts = lines[i].Split('\t');
                translations[texts[0]] = new Dictionary<string, string>();
                for (int j = 1; j < languages.Length; j++)
                {
                    translations[texts[0]][languages[j]] = texts[j];
                }
            }
        }
        return translations[key][language];
    }
}
