/*
 * Types a level's intro text letter by letter and then fades the scene in. Gamemode's CamStopGame
 * stays false until that fade ends, so Esc cannot pause during the intro. Text is resolved from
 * the localization database in OnValidate and again in Start. With SkipIntro, the fader is made
 * transparent at once and pausing is allowed again immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using NorneLix;
using static NorneLix.MainConfig;

public class LevelIntroText : MonoBehaviour
{
    public bool SkipIntro;
    public LocalizationDatabases Databaze;
    public int TextID;
    public string[] TextToReplace;
    public string Text;

    void OnValidate()
    {
        Text = NorneLix.Localization.GetStringFromLine(TextID, Databaze, TextToReplace);
    }
    void Start()
    {
        Text = NorneLix.Localization.GetStringFromLine(TextID, Databaze, TextToReplace);
        // Needs an object named Gamemode that has a Gamemode component.
        GameObject gamemode = GameObject.Find("Gamemode");
        gamemode.GetComponent<Gamemode>().CamStopGame = false;
        if(SkipIntro)
        {
            GameObject fader = GameObject.Find("Canvas").transform.Find("Fader").gameObject;
            Color colorvar = fader.GetComponent<Image>().color;
            colorvar.a = 0;
            fader.GetComponent<Image>().color = colorvar;
            gamemode.GetComponent<Gamemode>().CamStopGame = true;
            return;
        }
        StartCoroutine(WriteTextCoroutine());
    }

    IEnumerator WriteTextCoroutine()
    {
        GameObject canvas = GameObject.Find("Canvas");
        GameObject dialogText = canvas.transform.Find("Dialog/DialogText").gameObject;
        // Writes growing prefixes into the first replacement slot of Dialog/DialogText, one
        // character every 0.1 s, so a 20-character text takes about 2 s. That slot must already
        // exist in its TextToReplace.
        for (int i = 1; i <= Text.Length; i++) {
            dialogText.GetComponent<TMP_Localization>().TextToReplace[0] = Text.Substring(0,i);
            dialogText.GetComponent<TMP_Localization>().UpdateText();
            yield return new WaitForSeconds(.1f);
        }
        // The full text stays on screen for 3 s before it is cleared and the fade begins.
        yield return new WaitForSeconds(3f);
        dialogText.GetComponent<TMP_Localization>().TextToReplace[0] = "";
        dialogText.GetComponent<TMP_Localization>().UpdateText();
        StartCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        GameObject canvas = GameObject.Find("Canvas");
        GameObject fader = canvas.transform.Find("Fader").gameObject;
        Color colorvar = fader.GetComponent<Image>().color;
        for (float ft = 1f; ft > 0; ft -= 0.01f) {
            colorvar = fader.GetComponent<Image>().color;
            colorvar.a = ft;
            fader.GetComponent<Image>().color = colorvar;
            yield return new WaitForSeconds(.01f);
        }
        GameObject gamemode = GameObject.Find("Gamemode");
        gamemode.GetComponent<Gamemode>().CamStopGame = true;

    }
}
