/*
 * Checks GameInfo's settings: the XML and binary save-and-load pairs, the limits on ScoreGame and
 * its write to Mydata.xml, and that a failed load leaves the current values as they are. Each test
 * changes values between saving and loading, so a passing load shows the values came from the
 * file.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    static string Saved(string name)
    {
        return Path.Combine(Application.persistentDataPath, name);
    }

    [Fact]
    public void SettingsRoundTripThroughTheXmlAndTheBinaryFiles()
    {
        GameInfo info = GameInfo.Instance;
        info.ScoreGame = 120;
        info.AudioMNGPlay = false;
        info.SaveXML(Saved("settings.xml"));
        info.SaveBinary(Saved("settings.sav"));

        info.ScoreGame = 200;
        info.AudioMNGPlay = true;
        info.LoadXML(Saved("settings.xml"));
        Assert.Equal(120, info.ScoreGame);
        Assert.False(info.AudioMNGPlay);

        info.ScoreGame = 200;
        info.AudioMNGPlay = true;
        info.LoadBinary(Saved("settings.sav"));
        Assert.Equal(120, info.ScoreGame);
        Assert.False(info.AudioMNGPlay);
    }

    [Fact]
    public void ScoreGameTakesOnlyOneToFourHundredAndNeverGoesDown()
    {
        GameInfo info = GameInfo.Instance;
        info.ScoreGame = 0;
        // Neither 0 nor 401 changes the score from 0.
        info.ScoreGame = 401;
        Assert.Equal(0, info.ScoreGame);

        info.ScoreGame = 150;
        // A lower score is ignored, and the accepted one is written to Mydata.xml at once.
        info.ScoreGame = 90;
        Assert.Equal(150, info.ScoreGame);
        Assert.Contains("<ScoreGame>150</ScoreGame>", File.ReadAllText(Saved("Mydata.xml")));

        info.ScoreGame = 400;
        Assert.Equal(400, info.ScoreGame);
    }

    [Fact]
    public void MissingOrUnreadableSettingsFilesKeepTheCurrentSettings()
    {
        File.WriteAllText(Saved("Mydata.xml"), "not settings");
        GameInfo info = GameInfo.Instance;
        // An unreadable Mydata.xml at first use still leaves one record per map and sound on.
        Assert.Equal(GameInfo.MaxMap, info.SaveListMapGame.Count);
        Assert.True(info.AudioMNGPlay);
        info.ScoreGame = 150;
        info.AudioMNGPlay = false;
        File.WriteAllText(Saved("settings.sav"), "not settings");

        // A garbage binary file, a missing binary file, a missing XML file and a non-XML file read
        // as XML all fail without touching the values.
        info.LoadBinary(Saved("settings.sav"));
        info.LoadBinary(Saved("missing.sav"));
        info.LoadXML(Saved("missing.xml"));
        info.LoadXML(Saved("settings.sav"));
        Assert.Equal(150, info.ScoreGame);
        Assert.False(info.AudioMNGPlay);
    }
}
