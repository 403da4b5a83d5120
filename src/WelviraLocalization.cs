/*
 * Creates on first use a singleton that survives scene loads. Awake loads the language saved under
 * "Language", defaulting to index 0 (English). Get returns the text for a key, or the key itself
 * when it is missing. ChangeToNextLanguage reloads the texts and saves the new index.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texts of the current language, read from Resources/Localization/&lt;Language&gt;.txt ("KEY = value" lines).
/// </summary>
public class WelviraLocalization : MonoBehaviour
{
    private const string LANGUAGE_KEY = "Language";
    /// <summary>
    /// The saved setting is an index into this array, so reordering the array changes which
    /// language a saved value selects.
    /// </summary>
    private static readonly string[] sLanguages = { "English", "Chinese" };
    private static WelviraLocalization sInstance = null;
    private int mLanguage;
    private Dictionary<string, string> mTexts = new Dictionary<string, string>();

    public static WelviraLocalization instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject localizationObj = new GameObject("WelviraLocalization");
                sInstance = localizationObj.AddComponent<WelviraLocalization>();
            }
            return sInstance;
        }
    }

    public static string Localize(string key)
    {
        return instance.Get(key);
    }

    /// <summary>
    /// A missing key is returned as it is.
    /// </summary>
    public string Get(string key)
    {
        string text;
        return mTexts.TryGetValue(key, out text) ? text : key;
    }

    public void ChangeToNextLanguage()
    {
        // With two languages the index cycles 0, 1, 0.
        Load((mLanguage + 1) % sLanguages.Length);
        PlayerPrefs.SetInt(LANGUAGE_KEY, mLanguage);
    }

    private void Load(int language)
    {
        mLanguage = language;
        mTexts.Clear();
        TextAsset file = Resources.Load("Localization/" + sLanguages[language]) as TextAsset;
        foreach (string line in file.text.Split('\n'))
        {
            // The split is at the first '=', so a value may contain '='. Lines without '=', or
            // starting with it, are skipped. "TITLE = Tap to start" gives the key "TITLE" and the
            // value "Tap to start".
            int split = line.IndexOf('=');
            if (split > 0)
            {
                // Trim also drops a trailing '\r'. A repeated key keeps its last value.
                mTexts[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
            }
        }
    }

    private void Awake()
    {
        if (sInstance != null && sInstance != this)
        {
            Destroy(gameObject);
            return;
        }
        sInstance = this;
        DontDestroyOnLoad(gameObject);
        Load(PlayerPrefs.GetInt(LANGUAGE_KEY, 0));
    }
}
