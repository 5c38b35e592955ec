/*
 * Fills the TextMeshProUGUI on the same object with a string from NorneLix.Localization, chosen by
 * Databaze and TextID, with TextToReplace as replacement values. Start, OnValidate and UpdateText
 * rebuild it the same way, store it in Text and put it on the label. Callers set TextID or
 * TextToReplace first and then call UpdateText.
 */
using UnityEngine;
using TMPro;
using static NorneLix.MainConfig;

public class TMP_Localization : MonoBehaviour
{
    public LocalizationDatabases Databaze;
    public int TextID;
    public string[] TextToReplace;
    public string Text;

    void OnValidate()
    {
        Text = NorneLix.Localization.GetStringFromLine(TextID, Databaze, TextToReplace);
        GetComponent<TextMeshProUGUI>().text = NorneLix.Localization.GetStringFromLine(TextID, Databaze, TextToReplace);
    }

    public void UpdateText()
    {
        Text = NorneLix.Localization.GetStringFromLine(TextID, Databaze, TextToReplace);
        GetComponent<TextMeshProUGUI>().text = NorneLix.Localization.GetStringFromLine(TextID, Databaze, TextToReplace);
    }

    void Start() 
    {
        Text = NorneLix.Localization.GetStringFromLine(TextID, Databaze, TextToReplace);
        GetComponent<TextMeshProUGUI>().text = NorneLix.Localization.GetStringFromLine(TextID, Databaze, TextToReplace);
    }
}
