/*
 * Localizes a legacy Text once, in Start, using the Steam client's UI language instead of the game
 * setting. The language name is lower-cased and used as the Resources file name. If no such file
 * exists, the "English" file is loaded instead. The font is swapped for Chinese, Japanese or
 * Russian.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Steamworks;

public class LocalizedTextWithSteamLanguage : MonoBehaviour
{
    public string key = "Default";
    Text text;
    TextAsset textFile;
    string textString;
    string[] lines;

    Font baseFont;

    void UpdateFont(string language)
    {
        if (!baseFont && GetComponent<Text>())
        {
            baseFont = GetComponent<Text>().font;
        }

        Font chineseFont = Resources.Load("ChineseFont") as Font;

        Font japaneseFont = Resources.Load("JapaneseFont") as Font;

        Font russianFont = Resources.Load("RussianFont") as Font;

        if (GetComponent<Text>())
        {
            // A suffix test, so any language name ending in "chinese" gets the Chinese font.
            if (language.EndsWith("chinese") && GetComponent<Text>().font != chineseFont)
            {
                GetComponent<Text>().font = chineseFont;
            }
            else if (language == "japanese" && GetComponent<Text>().font != japaneseFont)
            {
                GetComponent<Text>().font = japaneseFont;
            }
            else if (language == "russian" && GetComponent<Text>().font != russianFont)
            {
                GetComponent<Text>().font = russianFont;
            }
            else if (GetComponent<Text>().font != baseFont)
            {
                GetComponent<Text>().font = baseFont;
            }
        }
    }

    private string GetLocalizedTextWithKey(string language)
    {
        language = language.ToLower();
        textFile = Resources.Load(language) as TextAsset;
        // After a fallback the font logic still sees the requested name. For example, an unknown
        // "polish" loads English text and keeps the base font.
        if (!textFile)
        {
            textFile = Resources.Load("English") as TextAsset;
        }
        textString = textFile.ToString();
        lines = textString.Split("\n"[0]);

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

    void Start()
    {
        text = GetComponent<Text>();
        // Queried before the Text check; with no Text, nothing further is done.
        string language = SteamUtils.GetSteamUILanguage();
        if (!text)
        {
            return;
        }
        text.text = GetLocalizedTextWithKey(language);
    }
}
