/*
 * Holds the current language name and looks up localized strings in a Resources text asset named
 * after that language, with one key=value pair per line. Start restores the saved language,
 * selects it in the dropdown and sets the static loaded flag. Changing the dropdown saves the new
 * choice and makes every LocalizedText in the scene reload.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Its Awake runs before scripts at the default order, so instance is already set when
/// LocalizedText.Awake checks it.
/// </summary>
[DefaultExecutionOrder(-100)]
public class LocalizationManager : MonoBehaviour
{
    public static LocalizationManager instance;
    TextAsset textFile;
    string textString;
    string[] lines;
    public string language = "English";
    public static bool loaded;
    public Dropdown languageDropdown;

    void Awake()
    {
        instance = this;
    }


    public bool LanguageIsTurkish()
    {
        return language == "Turkish";
    }
    public bool LanguageIsRussian()
    {
        return language == "Russian";
    }

    /// <summary>
    /// Get text from language txt file via key. Used to get run time localize.
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public string GetLocalizedTextWithKey(string key)
    {
        // Reloads and splits the whole file on every call; nothing is cached between lookups.
        textFile = Resources.Load(language) as TextAsset;
        textString = textFile.ToString();
        lines = textString.Split("\n"[0]);

        foreach (string words in lines)
        {
             // Splits on every '=', so only the text between the first and second '=' is returned.
             // For example, "a=b=c" yields "b".
             string[] pareses = words.Split("="[0]);
            if (pareses[0] == key)
            {
                return pareses[1];
            }
        }
        // A missing key returns the literal text "NotFound", not null.
        return "NotFound";
    }
    /// <summary>
    /// Get text from especific language
    /// </summary>
    /// <param name="key">key</param>
    /// <param name="lng">language</param>
    /// <returns></returns>
    public static string GetLocalizedTextWithKey(string key,string lng)
    {
        // Same lookup against a named language file. It needs no instance and leaves the instance
        // fields untouched.
        TextAsset file = Resources.Load(lng) as TextAsset;
        string textString = file.ToString();
        string[] ln = textString.Split("\n"[0]);

        foreach (string words in ln)
        {
            string[] pareses = words.Split("="[0]);
            if (pareses[0] == key)
            {
                return pareses[1];
            }
        }
        return "NotFound";
    }

    void Start()
    {
        language = PlayerPrefs.GetString("Language", "English");
        SelectDropdownSelection(languageDropdown, language);
        loaded = true;
    }

    public void OnLanguageChanged(int index)
    {
        // The option label is used as the language and resource file name, so labels must match
        // the file names exactly.
        language = languageDropdown.options[index].text;
        PlayerPrefs.SetString("Language", language);
        foreach(LocalizedText tex in FindObjectsOfType<LocalizedText>())
        {
            tex.DoControl(language);
        }
    }

    void SelectDropdownSelection(Dropdown dropdown, string targetText)
    {
        // No break, so the last matching option wins. If nothing matches, the dropdown keeps its
        // current value.
        for (int i = 0; i < dropdown.options.Count; i++)
        {
            if (dropdown.options[i].text == targetText)
            {
                dropdown.value = i;
            }
        }
        dropdown.RefreshShownValue();
    }
}
