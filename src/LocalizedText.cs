/*
 * Localizes the Text or TextMeshProUGUI on its own GameObject. It looks up key in the Resources
 * file named after the language and writes the value to the component. For Chinese, Japanese or
 * Russian it swaps in a matching font from Resources, and for any other language it restores the
 * original font. It refreshes in Awake, again in Start and 0.1 s after Awake through DelayedAwake,
 * and LocalizationManager.OnLanguageChanged calls DoControl directly. If both components are
 * present, the legacy Text is the one updated.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LocalizedText : MonoBehaviour
{
    public string key = "Default";
    Text text;
    TextMeshProUGUI textUgui;
    TextAsset textFile;
    string textString;
    string[] lines;

    Font baseFont;
    TMP_FontAsset baseFontTmPro;

    void UpdateFont(string language)
    {
        // The original fonts are captured on the first call, before any swap, so later calls can
        // restore them.
        if (!baseFont && GetComponent<Text>())
        {
            baseFont = GetComponent<Text>().font;
        }
        if(!baseFontTmPro && GetComponent<TextMeshProUGUI>())
        {
            baseFontTmPro = GetComponent<TextMeshProUGUI>().font;
        }

        // All fonts are reloaded from Resources on every call.
        Font chineseFont = Resources.Load("ChineseFont") as Font;
        TMP_FontAsset chineseFontSdf = Resources.Load("ChineseFont SDF") as TMP_FontAsset;

        Font japaneseFont = Resources.Load("JapaneseFont") as Font;
        TMP_FontAsset japaneseFontSdf = Resources.Load("JapaneseFont SDF") as TMP_FontAsset;

        Font russianFont = Resources.Load("RussianFont") as Font;
        TMP_FontAsset russianFontSdf = Resources.Load("RussianFont SDF") as TMP_FontAsset;

        if (GetComponent<Text>())
        {
            if (language == "Chinese" && GetComponent<Text>().font != chineseFont)
            {
                GetComponent<Text>().font = chineseFont;
            }else if (language == "Japanese" && GetComponent<Text>().font != japaneseFont)
            {
                GetComponent<Text>().font = japaneseFont;
            }else if (language == "Russian" && GetComponent<Text>().font != russianFont)
            {
                GetComponent<Text>().font = russianFont;
            }
            else if (GetComponent<Text>().font != baseFont)
            {
                GetComponent<Text>().font = baseFont;
            }
        }
        else
        {
            // Reached only when there is no Text. Material and font are set together so the shared
            // material matches the new font asset.
            if (language == "Chinese")
            {
                GetComponent<TextMeshProUGUI>().font = chineseFontSdf;
                GetComponent<TextMeshProUGUI>().fontSharedMaterial = chineseFontSdf.material;
            }
            else if (language == "Japanese")
            {
                GetComponent<TextMeshProUGUI>().font = japaneseFontSdf;
                GetComponent<TextMeshProUGUI>().fontSharedMaterial = japaneseFontSdf.material;
            }
            else if (language == "Russian")
            {
                GetComponent<TextMeshProUGUI>().font = russianFontSdf;
                GetComponent<TextMeshProUGUI>().fontSharedMaterial = russianFontSdf.material;
            }
            else
            {
                GetComponent<TextMeshProUGUI>().font = baseFontTmPro;
                GetComponent<TextMeshProUGUI>().fontSharedMaterial = baseFontTmPro.material;
            }

        }
    }

    /// <summary>
    /// The parameter is the language; the lookup key comes from the key field.
    /// </summary>
    private string GetLocalizedTextWithKey(string language)
    {
        textFile = Resources.Load(language)as TextAsset;
        textString = textFile.ToString();
        lines = textString.Split("\n"[0]);

        // The font is updated before the lookup, so it changes even when the key is not found.
        UpdateFont(language);

        foreach (string words in lines)
        {
            string[] pareses = words.Split("="[0]);
            if (pareses[0] == key)
            {
                return pareses[1];
            }
        }
        return "NotFound";
    }

    private void Awake()
    {
        // When no LocalizationManager exists yet, the saved PlayerPrefs language is used, with
        // English as the default.
        if (LocalizationManager.instance)
        {
            DoControl(LocalizationManager.instance.language);
        }
        else
        {
            string language = PlayerPrefs.GetString("Language", "English");
            DoControl(language);
        }
        Invoke("DelayedAwake", 0.1f);
    }

    void Start()
    {
        if (LocalizationManager.instance)
        {
            DoControl(LocalizationManager.instance.language);
            return;
        }
        string language = PlayerPrefs.GetString("Language", "English");
        DoControl(language);
    }

    public void DelayedAwake()
    {
        // Always reads the saved PlayerPrefs language, even when a LocalizationManager exists.
        string language = PlayerPrefs.GetString("Language", "English");
        DoControl(language);
    }

    public void DoControl(string language)
    {
        // An object with neither component is left unchanged.
        text = GetComponent<Text>();
        if(!text)
        {
            if (GetComponent<TextMeshProUGUI>())
            {
                textUgui = GetComponent<TextMeshProUGUI>();
                DoControlTMPro(language);
            }
            return;
        }
        text.text = GetLocalizedTextWithKey(language);
    }
    public void DoControlTMPro(string language)
    {
        textUgui.text = GetLocalizedTextWithKey(language);
    }
}
