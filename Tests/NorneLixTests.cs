/*
 * Calls the localization and config functions directly and checks the strings they return, the
 * errors they print and the values they read from the config file.
 */
using System.IO;
using NorneLix;
using UnityEngine;
using Xunit;
using Db = NorneLix.MainConfig.LocalizationDatabases;

public class NorneLixTests : GameTest
{
    [Fact]
    public void Placeholders_TakeTheirIndex_AndStayWithAnErrorWhenTheArrayIsTooShort()
    {
        Assert.Equal("Music: 75%", Localization.GetStringFromLine(13, Db.TextDatabaseMenuEtc, new[] { "75%" }));
        // With no value for ~0~ the result reads Music: 0 and an error quoting the raw line is
        // logged; leaving out the array acts the same.
        Assert.Equal("Music: 0", Localization.GetStringFromLine(13, Db.TextDatabaseMenuEtc, new string[0]));
        Assert.Contains("Error: Nenalezen text pro nahrazení Music: ~0~", Output.ToString());
        Assert.Equal("Music: 0", Localization.GetStringFromLine(13, Db.TextDatabaseMenuEtc));
    }

    [Fact]
    public void LineOutOfRange_GivesErrorTextAndLogsAnError()
    {
        Assert.Equal("Every drop finds its way home.", Localization.GetStringFromLine(1));
        // Lines count from 1; 0 and 7 fall outside the default database and return ERROR with the
        // number.
        Assert.Equal("ERROR 0", Localization.GetStringFromLine(0));
        Assert.Equal("ERROR 7", Localization.GetStringFromLine(7));
        Assert.Contains("Error: Couldn't find the string #7 in the database.", Output.ToString());
    }

    [Fact]
    public void ButtonTag_BecomesASpriteOfThePlatform_AlsoFromAnInsertedValue()
    {
        Assert.Equal("[<sprite name=PcE>]", Localization.GetStringFromLine(1, Db.TextDatabaseUI));
        MainConfig.ChangeConfigItem(0, "Xbox");
        // The platform tag in an inserted value is swapped too, so insertion comes before the
        // sprite replacement.
        Assert.Equal("<sprite name=XboxJump>", Localization.GetStringFromLine(2, Db.TextDatabaseUI, new[] { "NorneLixButtonJump" }));
    }

    [Fact]
    public void Config_ReadsEachSettingFromItsLine()
    {
        File.WriteAllLines("DATA/config/main.txt", new[] { "Ps4", "Czech", "true", "1280", "720", "2", "40", "60" });
        Assert.Equal("Ps4", MainConfig.GetPlatform());
        Assert.Equal("Nová hra", Localization.GetStringFromLine(1, Db.TextDatabaseMenuEtc));
        Assert.False(MainConfig.GetIsFullscreem());
        Assert.Equal(new Vector2(1280, 720), MainConfig.GetResolution());
        Assert.Equal(2, MainConfig.GetQuality());
        Assert.Equal(40, MainConfig.GetMusicLevel());
        Assert.Equal(60, MainConfig.GetSoundsLevel());
        // Both volumes fit (level − 50) × 0.4: 40 gives −4 and 60 gives 4.
        Assert.Equal(-4f, MainConfig.GetMusicLevelOK());
        Assert.Equal(4f, MainConfig.GetSoundsLevelOK());
        MainConfig.ChangeConfigItem(2, "1");
        Assert.True(MainConfig.GetIsFullscreem());
        Assert.Equal("1", ConfigLine(2));
    }
}
