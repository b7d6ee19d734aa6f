/*
 * Fills a set of UI Text objects from one of twelve parallel translation arrays chosen by the
 * shared Setting.lang value, first on Awake and again whenever Localise is called. Each Text's
 * position in textObjects is the index used in every translation array, so all twelve arrays must
 * list their strings in the same order and hold at least as many entries as there are Text
 * objects. Literal "<br>" markers in the stored strings become real line breaks when applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class Language : MonoBehaviour {

    /// <summary>
    /// Copied from Setting.lang on each Localise call, so setting it directly is overwritten the
    /// next time Localise runs.
    /// </summary>
    public int lang;

    /// <summary>
    /// Index i here receives entry i of the chosen translation array; a shorter array throws when
    /// the loop reaches a missing index.
    /// </summary>
    public Text[] textObjects;
    /// <summary>
    /// Each array is matched to a case number in Localise, not to its position in this list.
    /// </summary>
    public string[] translationsTurkish,
    translationsEnglish,
    translationsPolish,
    translationsGerman,
    translationsSpanish,
    translationsFrench,
    translationsItalian,
    translationsIndonesian,
    translationsPortequese,
    translationsBrazilian,
    translationsRussian,
    translationsAzerbaijanese;

    /// <summary>
    /// Localising in Awake sets the texts before the first frame shows them.
    /// </summary>
    void Awake()
    {
        Localise();
    }

    /// <summary>
    /// Call this again after Setting.lang changes to re-apply the texts; Text objects keep whatever
    /// was set last.
    /// </summary>
    public void Localise()
    {
        lang = Setting.lang;
        // Values 1 to 12 each select one array, for example 3 picks translationsEnglish; any other
        // value, including 0, leaves every text unchanged.
        switch (lang)
        {
            //TUR
            case 1:
                for (int i = 0; i < textObjects.Length; i++)
                {
                    textObjects[i].text = translationsTurkish[i];
                    // The replacement runs on the text already assigned, so the stored array entry
                    // itself keeps its "<br>" markers.
                    textObjects[i].text = textObjects[i].text.Replace("<br>", "\n");
                }
                break;
            //AZE
            case 2:
                for (int i = 0; i < textObjects.Length; i++)
                {
                    textObjects[i].text = translationsAzerbaijanese[i];
                    textObjects[i].text = textObjects[i].text.Replace("<br>", "\n");
                }
                break;
            //ENG
            case 3:
                for (int i = 0; i < textObjects.Length; i++)
                {
                    textObjects[i].text = translationsEnglish[i];
                    textObjects[i].text = textObjects[i].text.Replace("<br>", "\n");
                }
                break;
            //DEU
            case 4:
                for (int i = 0; i < textObjects.Length; i++)
                {
                    textObjects[i].text = translationsGerman[i];
                    textObjects[i].text = textObjects[i].text.Replace("<br>", "\n");
                }
                break;
            //POL
            case 5:
                for (int i = 0; i < textObjects.Length; i++)
                {
                    textObjects[i].text = translationsPolish[i];
                    textObjects[i].text = textObjects[i].text.Replace("<br>", "\n");
                }
                break;
            //FRA
            case 6:
                for (int i = 0; i < textObjects.Length; i++)
                {
                    textObjects[i].text = translationsFrench[i];
                    textObjects[i].text = textObjects[i].text.Replace("<br>", "\n");
                }
                break;
            //ITA
            case 7:
                for (int i = 0; i < textObjects.Length; i++)
                {
                    textObjects[i].text = translationsItalian[i];
                    textObjects[i].text = textObjects[i].text.Replace("<br>", "\n");
                }
                break;
            //IDN
            case 8:
                for (int i = 0; i < textObjects.Length; i++)
                {
                    textObjects[i].text = translationsIndonesian[i];
                    textObjects[i].text = textObjects[i].text.Replace("<br>", "\n");
                }
                break;
            //POR
            case 9:
                for (int i = 0; i < textObjects.Length; i++)
                {
                    textObjects[i].text = translationsPortequese[i];
                    textObjects[i].text = textObjects[i].text.Replace("<br>", "\n");
                }
                break;
            //BRA
            case 10:
                for (int i = 0; i < textObjects.Length; i++)
                {
                    textObjects[i].text = translationsBrazilian[i];
                    textObjects[i].text = textObjects[i].text.Replace("<br>", "\n");
                }
                break;
            //RUS
            case 11:
                for (int i = 0; i < textObjects.Length; i++)
                {
                    textObjects[i].text = translationsRussian[i];
                    textObjects[i].text = textObjects[i].text.Replace("<br>", "\n");
                }
                break;
            //SPA
            case 12:
                for (int i = 0; i < textObjects.Length; i++)
                {
                    textObjects[i].text = translationsSpanish[i];
                    textObjects[i].text = textObjects[i].text.Replace("<br>", "\n");
                    // Only this case logs each localised text.
                    Debug.Log(textObjects[i].text);
                }
                break;
        }
    }
}
