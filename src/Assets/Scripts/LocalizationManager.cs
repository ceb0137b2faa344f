/*
 * Loads English and Russian strings, keyed by id, from an XML text asset and writes them into UI
 * Text components. Awake reads the saved language from PlayerPrefs, builds the dictionary once,
 * and switches to Russian if that was saved; Start then translates. SetLangEng and SetLangRus save
 * the choice, swap the flag button sprites and retranslate, so they rely on the dictionary built
 * by GetStrings.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;
using UnityEngine.UI;
using UnityEngine;

public class LocalizationManager : MonoBehaviour
{
    public string lang = "eng";
    public TextAsset asset;
    public Text[] textForTranslate;
    public Sprite rus, rus_act, eng, eng_act;

    XmlTextReader reader;
    /// <summary>
    /// Maps each text id to a two-item array: index 0 English, index 1 Russian.
    /// </summary>
    Dictionary<string, string[]> list;

    void Awake()
    {
        if(PlayerPrefs.HasKey("lang"))
        {
            lang = PlayerPrefs.GetString("lang");
        }
        else
        {
            PlayerPrefs.SetString("lang", "eng");
        }

        // Читаем XML один раз
        GetStrings();

        // A saved value other than rus is kept as is, and LetsTranslate then falls back to English
        // for it.
        if (lang == "rus")
        {
            SetLangRus();
        }
    }

    void Start()
    {
        // Переводим на нужный язык
        LetsTranslate();
    }

    public void SetLangEng()
    {
        PlayerPrefs.SetString("lang", "eng");
        lang = "eng";
        if(GameObject.Find("Canvas/eng"))
        {
            GameObject.Find("Canvas/eng").GetComponent<Image>().sprite = eng_act;
        }
        if (GameObject.Find("Canvas/rus"))
        {
            GameObject.Find("Canvas/rus").GetComponent<Image>().sprite = rus;
        }
        LetsTranslate();
    }

    public void SetLangRus()
    {
        PlayerPrefs.SetString("lang", "rus");
        lang = "rus";
        if (GameObject.Find("Canvas/eng"))
        {
            GameObject.Find("Canvas/eng").GetComponent<Image>().sprite = eng;
        }
        if (GameObject.Find("Canvas/rus"))
        {
            GameObject.Find("Canvas/rus").GetComponent<Image>().sprite = rus_act;
        }
        LetsTranslate();
    }

	public void GetStrings()
	{
        list = new Dictionary<string, string[]>();
        reader = new XmlTextReader(new StringReader(asset.text));
        reader.XmlResolver = null;

        // Читаем файл и ищем ID, заполняем словарь.
        while (reader.Read())
        {
            if (reader.Name == "text")
            {
                // Add throws if an id repeats; a missing language attribute stores null.
                list.Add(reader.GetAttribute("id"), new string[] { reader.GetAttribute("eng"), reader.GetAttribute("rus") });
            }
        }
    }

    public void LetsTranslate()
    {
        // For example, lang "rus" gives index 1, which picks the Russian string.
        int langIndex = 0;
        if (lang == "rus")
        {
            langIndex = 1;
        }

        foreach (Text t in textForTranslate)
        {
            if (t != null)
            {
                // Each Text object's name is its id, so a name that is not in the dictionary
                // throws KeyNotFoundException.
                t.text = list[t.name][langIndex];
            }
        }
    }
}
