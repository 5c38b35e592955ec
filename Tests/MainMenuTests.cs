/*
 * Drives the main menu scene by key presses and direct calls, then checks entry texts and colours,
 * config file lines, localized texts and console output. Counted in presses of s from the top, the
 * entries these tests reach are New game 0, Slot1 1, Language 5, Fullscreen 6, Resolution 7,
 * Quality 8, Music 9 and Exit 11.
 */
using System;
using System.IO;
using NorneLix;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
    public MainMenuTests()
    {
        Engine.LoadScene("MainMenu");
        Run("wait 0.1");
    }

    static TextMeshProUGUI Entry(string name) => Get<TextMeshProUGUI>("Canvas/Menu/" + name);

    static void Down(int entries)
    {
        for (int i = 0; i < entries; i++) Run("press s");
    }

    [Fact]
    public void MenuList_MovesTheHighlightWithoutPassingEitherEnd()
    {
        // Pressing w twice from Slot1 tries to pass the top; the highlight stays on New game,
        // which the sprite suffix marks.
        Down(1);
        Run("press w");
        Run("press w");
        Assert.Equal("New game [<sprite name=PcE>]", Entry("NewGame").text);
        Down(1);
        Assert.Equal("New game", Entry("NewGame").text);
        Assert.Equal(new Color32(255, 255, 255, 255), (Color32)Entry("NewGame").color);
        Assert.Equal(new Color32(251, 222, 140, 255), (Color32)Entry("Slot1").color);
        // Twelve steps from index 1 would reach 13, but Exit at 11 is the last entry, so the
        // highlight stops there.
        Down(12);
        Assert.Equal("Exit [<sprite name=PcE>]", Entry("Exit").text);
    }

    [Fact]
    public void MenuList_StepsOncePerPress_ThenEveryFrameAfterOneSecond()
    {
        Down(9);
        Run("press d");
        // The press and the start of the hold give one step each; 0.9 s stays under the one second
        // before repeating begins.
        Run("hold d 0.9");
        Assert.Equal("77", ConfigLine(6));
        // Holding a for 1.5 s takes 31 off 77: one step as the key goes down, then about one per
        // frame for the last half second at 60 frames per second.
        Run("hold a 1.5");
        Assert.Equal("46", ConfigLine(6));
        Assert.Equal("Music: 46%", Get<TMP_Localization>("Canvas/Menu/Music").Text);
    }

    [Fact]
    public void Settings_StepWriteApplyAndShowTheirValue()
    {
        Down(7);
        Run("press d");
        Assert.Equal("2560 1440", ConfigLine(3) + " " + ConfigLine(4));
        Assert.StartsWith("Resolution: 2560x1440", Entry("Resolution").text);
        Run("press w");
        Run("press d");
        Assert.Equal("1", ConfigLine(2));
        Assert.Equal("Fullscreen: On", Get<TMP_Localization>("Canvas/Menu/Fullscreen").Text);
        Down(2);
        Run("press a");
        Assert.Equal("2", ConfigLine(5));
        Assert.Equal("Quality: Medium", Get<TMP_Localization>("Canvas/Menu/Quality").Text);
        // Each change applies itself once, in order: windowed resolution, fullscreen at that same
        // size, then quality level 2.
        Assert.EndsWith(string.Join(Environment.NewLine, "Screen: 2560x1440 windowed", "Screen: 2560x1440 fullscreen", "Quality: level 2", ""), Output.ToString());
    }

    [Fact]
    public void Settings_DoNotWrap_AndAnUnknownValueStepsOnlyForwardToTheFirst()
    {
        var events = Get<CustomEvents>("Canvas/Menu/Quality");
        MainConfig.ChangeConfigItem(5, "5");
        events._NextSetting(4);
        Assert.Equal("5", ConfigLine(5));
        MainConfig.ChangeConfigItem(5, "0");
        events._PreviousSetting(4);
        Assert.Equal("0", ConfigLine(5));
        MainConfig.ChangeConfigItem(7, "100");
        events._NextSetting(6);
        Assert.Equal("100", ConfigLine(7));
        MainConfig.ChangeConfigItem(3, "800");
        // 800 is no listed width, so a forward step lands on the first resolution.
        events._NextSetting(3);
        Assert.Equal("1280 1024", ConfigLine(3) + " " + ConfigLine(4));
        MainConfig.ChangeConfigItem(0, "Switch");
        Assert.Throws<IndexOutOfRangeException>(() => events._PreviousSetting(0));
        Assert.Equal("Switch", ConfigLine(0));
        events._NextSetting(0);
        Assert.Equal("Pc", ConfigLine(0));
    }

    [Fact]
    public void Language_ChangeRereadsEveryText_InactiveOnesToo()
    {
        var first = new DirectoryInfo(Directory.GetCurrentDirectory() + "/DATA/localization").GetDirectories()[0].Name;
        Down(5);
        // Which key reaches Czech depends on which language folder the listing puts first.
        Run(first == "English" ? "press d" : "press a");
        Assert.Equal("Czech", ConfigLine(1));
        Assert.StartsWith("Jazyk: Čeština", Entry("Language").text);
        Assert.Equal("Nová hra", Entry("NewGame").text);
        Assert.Equal("Načítání...", Get<TextMeshProUGUI>("Canvas/Loading").text);
    }

    [Fact]
    public void SaveSlots_ShowSavedWhenTheSlotFolderExists()
    {
        Directory.CreateDirectory("DATA/savegame/2");
        // The scene the constructor loaded was built before this folder existed, so it is loaded
        // again; folder 2 marks slot 2.
        Engine.LoadScene("MainMenu");
        Run("wait 0.1");
        Assert.Equal("Slot 1: empty", Get<TMP_Localization>("Canvas/Menu/Slot1").Text);
        Assert.Equal("Slot 2: saved", Get<TMP_Localization>("Canvas/Menu/Slot2").Text);
    }

    [Fact]
    public void FadeIn_ThenNewGame_FadesOutAndLoadsTheLevel()
    {
        Assert.True(Get<Image>("Canvas/Fader").color.a > 0.9f);
        Run("wait 2");
        Assert.True(Get<Image>("Canvas/Fader").color.a < 0.02f);
        Run("press e");
        Run("wait 1");
        Assert.True(Get<Image>("Canvas/Fader").color.a > 0.5f);
        Run("wait 1");
        Assert.EndsWith("Scene: Level loaded" + Environment.NewLine, Output.ToString());
        Assert.True(GameObject.Find("Player"));
    }

    [Fact]
    public void Exit_LogsItsTextAndQuits()
    {
        Down(11);
        Run("press enter");
        Assert.EndsWith("Goodbye" + Environment.NewLine + "Application: quit" + Environment.NewLine, Output.ToString());
    }
}
