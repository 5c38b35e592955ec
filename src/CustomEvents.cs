/*
 * Public handlers for UI events. _PreviousSetting and _NextSetting both call _changeSettings with
 * a step of -1 or 1. That method moves one setting to its neighbouring allowed value, stores it
 * through NorneLix.MainConfig.ChangeConfigItem, applies it to the engine where needed, and then
 * refreshes texts and list items. _GetConfigDataToTMPloc turns the current config back into a
 * display string, and _GetSavegameSlotDataToTMPloc picks a label for a save slot.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using TMPro;

public class CustomEvents : MonoBehaviour
{
    /// <summary>
    /// _Log, _ExitGame and _LoadScene each pass their argument straight to one Unity call.
    /// </summary>
    public void _Log(string Text)
    {
        Debug.Log(Text);
    }

    public void _ExitGame()
    {
        Application.Quit();
    }

    public void _LoadScene(string NameOfScene)
    {
        SceneManager.LoadScene(NameOfScene);
    }


    /// <summary>
    /// Argument picks the setting: 0 platform, 1 language, 2 fullscreen, 3 resolution, 4 quality, 5
    /// music, 6 sounds.
    /// </summary>
    public void _PreviousSetting(int Argument)
    {
        _changeSettings(Argument, -1);
    }

    public void _NextSetting(int Argument)
    {
        _changeSettings(Argument, 1);
    }

    /// <summary>
    /// Each case finds the current value's index in a list of allowed values and adds Smer. It
    /// writes only when the result stays in range, so stepping past either end leaves the setting
    /// as it is instead of wrapping.
    /// </summary>
    void _changeSettings(int Argument, int Smer)
    {
                    // These are gathered before the switch. The true argument also finds inactive
                    // localized and interactive objects, while the ListItem search has no such
                    // flag.
                    TMP_Localization[] TextsObjects = (TMP_Localization[])FindObjectsOfType(typeof(TMP_Localization), true);
                    InteractiveObject[] TextsObjectsInteractive = (InteractiveObject[])FindObjectsOfType(typeof(InteractiveObject), true);
                    ListItem [] ListItems = (ListItem[])FindObjectsOfType(typeof(ListItem));
                switch (Argument)
                {
                    case 0:
            string[] texts = new string[] { "Pc", "Xbox", "Ps4" };
            // If the stored platform is not in the list, IndexOf gives -1. Next then lands on
            // index 0, and previous gives -2, which is skipped.
            var value = System.Array.IndexOf(texts, NorneLix.MainConfig.GetPlatform()) + Smer;
            if (value >= 0 && value < texts.Length)
            {
            NorneLix.MainConfig.ChangeConfigItem(0, texts[value]);
            }
                        UpdateAllTexts(TextsObjects, TextsObjectsInteractive);
                        break;
                    case 1:
                        // The language choices are the subfolder names under DATA\localization in
                        // the current working directory, in the order GetDirectories returns them.
                        string[] cultures = new DirectoryInfo(Directory.GetCurrentDirectory() + @"\DATA\localization").GetDirectories().Select(x => x.Name).ToArray();
                        value = System.Array.IndexOf(cultures, NorneLix.MainConfig.GetLanguage()) + Smer;
            if (value >= 0 && value < cultures.Length)
            {
                            NorneLix.MainConfig.ChangeConfigItem(1, cultures[value]);
            }
                        UpdateAllTexts(TextsObjects, TextsObjectsInteractive);
                        break;
                    case 2:
            // Fullscreen is stepped as a two-item list. From false, next gives true. From true,
            // next gives index 2, so nothing changes.
            bool [] booleanfullscreen = new bool[] { false, true };
                        value = System.Array.IndexOf(booleanfullscreen, NorneLix.MainConfig.GetIsFullscreem()) + Smer;
                        if (value >= 0 && value < booleanfullscreen.Length)
                        {
                            if (booleanfullscreen[value])
                            {
                                NorneLix.MainConfig.ChangeConfigItem(2, "1");
                                // Uses the display's current width and height and changes only the
                                // fullscreen mode.
                                Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
                            }
                            else
                            {
                                NorneLix.MainConfig.ChangeConfigItem(2, "0");
                                Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, false);

                            }
                        }
                        // This case and the resolution case do not call UpdateAllTexts; only the
                        // ListItem events after the switch run.
                        break;
                    case 3:
                        // The order of the resolution list is fixed. From 1920x1080 with Smer 1,
                        // the values 2560 and 1440 are stored as config items 3 and 4.
                        Vector2[] resolutions = new Vector2[] { new Vector2(1280, 1024), new Vector2(1280, 720), new Vector2(1366, 768), new Vector2(1920, 1080), new Vector2(2560, 1440), new Vector2(3840, 2160)};
                        value = System.Array.IndexOf(resolutions, NorneLix.MainConfig.GetResolution()) + Smer;
                        if (value >= 0 && value < resolutions.Length)
                        {
                            NorneLix.MainConfig.ChangeConfigItem(3, resolutions[value].x.ToString());
                            NorneLix.MainConfig.ChangeConfigItem(4, resolutions[value].y.ToString());
                            Screen.SetResolution((int)resolutions[value].x, (int)resolutions[value].y, Screen.fullScreen);
                        }
                        break;
                    case 4:
                        // Quality levels 0 to 5 are both the list entries and their indices; the
                        // true argument also applies expensive changes.
                        int[] qualities = new int[] { 0, 1, 2, 3, 4, 5};
                        value = System.Array.IndexOf(qualities, NorneLix.MainConfig.GetQuality()) + Smer;
                        if (value >= 0 && value < qualities.Length)
                        {
                            NorneLix.MainConfig.ChangeConfigItem(5, qualities[value].ToString());
                            QualitySettings.SetQualityLevel(qualities[value], true);
                        }
                        UpdateAllTexts(TextsObjects, TextsObjectsInteractive);
                        break;
                    case 5:
                        // Volumes are whole percents from 0 to 100. From 100, Smer 1 gives index
                        // 101, which is out of range, so the level stays at 100.
                        List<int> soundstexts = new List<int>();
                        for (int i = 0; i < 101; i++)
                        {
                            soundstexts.Add(i);
                        }
                        value = soundstexts.IndexOf(NorneLix.MainConfig.GetMusicLevel()) + Smer;
                        if (value >= 0 && value < soundstexts.Count)
                        {
                            // Music goes to config item 6 and sounds to item 7.
                            // Gamemode.UpdateValues is what turns these levels into mixer volumes.
                            NorneLix.MainConfig.ChangeConfigItem(6, soundstexts[value].ToString());
                        }
                        UpdateAllTexts(TextsObjects, TextsObjectsInteractive);
                        break;
                    case 6:
                        List<int> soundstexts2 = new List<int>();
                        for (int i = 0; i < 101; i++)
                        {
                            soundstexts2.Add(i);
                        }
                        value = soundstexts2.IndexOf(NorneLix.MainConfig.GetSoundsLevel()) + Smer;
                        if (value >= 0 && value < soundstexts2.Count)
                        {
                            NorneLix.MainConfig.ChangeConfigItem(7, soundstexts2[value].ToString());
                        }
                        UpdateAllTexts(TextsObjects, TextsObjectsInteractive);
                        break;
                }
                //Update wrapped text box
                foreach (ListItem ListItem in ListItems)
                {
                    // Runs after every case, even when an out-of-range step changed nothing.
                    ListItem.EventOnValidate.Invoke();
                }
    }

    /// <summary>
    /// Calls UpdateText on every collected TMP_Localization and InteractiveObject, so their text is
    /// rebuilt after a setting changes.
    /// </summary>
    public void UpdateAllTexts(TMP_Localization[] TextsObjects, InteractiveObject[] TextsObjectsInteractive)
    {
        foreach (TMP_Localization TextsObject in TextsObjects)
        {
            TextsObject.UpdateText();
        }
        foreach (InteractiveObject TextsObject in TextsObjectsInteractive)
        {
            TextsObject.UpdateText();
        }
    }

    public enum GetConfigDataToTMPlocEnum
    {
        GetPlatform,
        GetLanguage,
        GetIsFullscreem,
        GetResolution,
        GetQuality,
        GetSoundsLevel,
        GetMusicLevel
    }
    /// <summary>
    /// Builds the display string for one setting, using the same Argument numbering as
    /// _changeSettings, and makes it the only replacement value of this object's TMP_Localization.
    /// For any other Argument the text stays empty.
    /// </summary>
    public void _GetConfigDataToTMPloc(int Argument)
    {
        string Text = "";
        switch (Argument)
        {
            case 0://Platform
                string[] texts = new string[] { "Pc", "Xbox", "Ps4" };
                int[] textsnum = new int[] { 19, 20, 21 };
                Text = NorneLix.Localization.GetStringFromLine(textsnum[System.Array.IndexOf(texts, NorneLix.MainConfig.GetPlatform())], NorneLix.MainConfig.LocalizationDatabases.TextDatabaseMenuEtc);
                break;
            case 1://Language
                Text = NorneLix.Localization.GetStringFromLine(1, NorneLix.MainConfig.LocalizationDatabases.TextDatabaseConfig);
                break;
            case 2://Fullscreen
                if (NorneLix.MainConfig.GetIsFullscreem() == true)
                {
                    Text = NorneLix.Localization.GetStringFromLine(9, NorneLix.MainConfig.LocalizationDatabases.TextDatabaseMenuEtc);
                }
                else
                {
                    Text = NorneLix.Localization.GetStringFromLine(10, NorneLix.MainConfig.LocalizationDatabases.TextDatabaseMenuEtc);
                }
                break;
            case 3://Resolution
                Text = NorneLix.Localization.GetStringFromLine(3, NorneLix.MainConfig.LocalizationDatabases.TextDatabaseMenuEtc, new string[] { NorneLix.MainConfig.GetResolution().x.ToString() + "x" + NorneLix.MainConfig.GetResolution().y.ToString() });
                break;
            case 4://Quality
                Text = NorneLix.Localization.GetStringFromLine(NorneLix.MainConfig.GetQuality() + 22, NorneLix.MainConfig.LocalizationDatabases.TextDatabaseMenuEtc);
                break;
            case 5://Music
                Text = NorneLix.Localization.GetStringFromLine(3, NorneLix.MainConfig.LocalizationDatabases.TextDatabaseMenuEtc, new string[] { NorneLix.MainConfig.GetMusicLevel().ToString() + "%" });
                break;
            case 6://Sounds
                Text = NorneLix.Localization.GetStringFromLine(3, NorneLix.MainConfig.LocalizationDatabases.TextDatabaseMenuEtc, new string[] { NorneLix.MainConfig.GetSoundsLevel().ToString() + "%" });
                break;
        }
        // A new one-element array replaces TextToReplace, so any replacement values set earlier on
        // the component are dropped.
        gameObject.GetComponent<TMP_Localization>().TextToReplace = new string[] { Text };
        gameObject.GetComponent<TMP_Localization>().UpdateText();
    }

    /// <summary>
    /// Sets this object's TMP_Localization to text 8 when SaveSystem reports a save in SlotID,
    /// otherwise to text 7, and refreshes it.
    /// </summary>
    public void _GetSavegameSlotDataToTMPloc(int SlotID)
    {
        if(SaveSystem.IsSave(SlotID))
        {
            gameObject.GetComponent<TMP_Localization>().TextID = 8;
            gameObject.GetComponent<TMP_Localization>().UpdateText();
        }else{
            gameObject.GetComponent<TMP_Localization>().TextID = 7;
            gameObject.GetComponent<TMP_Localization>().UpdateText();
        }
    }
}
