/*
 * Checks the start screen: the ad requests made at start, the Play button, the sound toggle and
 * how it is kept in Mydata.xml, the help panel and the four link buttons. Icon reads the sound
 * button's sprite, and Paused reads an audio source's pause state, checked for both Sounds and
 * Music.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartScreenTests : GameTest
{
    static string Icon
    {
        get { return GameObject.Find("SoundOnOff").GetComponent<Image>().sprite.name; }
    }

    static bool Paused(string name)
    {
        return GameObject.Find(name).GetComponent<AudioSource>().isPaused;
    }

    [Fact]
    public void StartScreenRequestsAndShowsTheBannerPreloadsTheInterstitialAndShowsTheSoundIcon()
    {
        Program.Start();

        Assert.Equal("StartMap", Application.loadedLevelName);
        Assert.Contains("banner YOUR_BANNER_AD_UNIT_ID loaded", Output);
        // The start both loads and shows the banner, and preloads the default interstitial for
        // later.
        Assert.Contains("banner shown", Output);
        Assert.Contains("interstitial YOUR_DEFAULT_INTERSTITIAL_AD_UNIT_ID loaded", Output);
        Assert.Equal("SoundOn", Icon);
    }

    [Fact]
    public void PlayOpensTheLevelMap()
    {
        Program.Start();
        Program.Click("Play");

        Assert.Equal("LevelMap", Application.loadedLevelName);
        Assert.Contains("sound click", Output);
    }

    [Fact]
    public void SoundOffIsSavedAndRestoredAtTheNextStartAndSoundOnUndoesIt()
    {
        Program.Start();
        Program.Click("Sound");

        // Turning sound off swaps the icon, pauses both sources and saves the setting.
        Assert.Equal("SoundOff", Icon);
        Assert.True(Paused("Sounds") && Paused("Music"));
        Assert.Contains("<AudioMNGPlay>false</AudioMNGPlay>", File.ReadAllText(Application.persistentDataPath + "/Mydata.xml"));

        // Engine.Reset keeps the data folder, so this start reads the saved sound setting.
        Engine.Reset();
        Program.Start();
        Assert.Equal("SoundOff", Icon);
        Assert.True(Paused("Sounds") && Paused("Music"));

        Program.Click("Sound");
        Assert.Equal("SoundOn", Icon);
        Assert.False(Paused("Sounds") || Paused("Music"));
        Assert.Contains("<AudioMNGPlay>true</AudioMNGPlay>", File.ReadAllText(Application.persistentDataPath + "/Mydata.xml"));
    }

    [Fact]
    public void HelpShowsThePanelAndOkHidesIt()
    {
        Program.Start();
        // The help panel is absent until Help is clicked.
        Assert.Null(GameObject.Find("HelpOK"));

        Program.Click("Help");
        Assert.NotNull(GameObject.Find("HelpOK"));

        Program.Click("HelpOK");
        Assert.Null(GameObject.Find("HelpOK"));
    }

    [Fact]
    public void RateWebFacebookAndMoreGamesOpenTheirAddresses()
    {
        Program.Start();
        foreach (string button in new[] { "Rate", "Web", "Facebook", "MoreGames" })
        {
            Program.Click(button);
        }

        // Each opened address is printed as a line starting with "open ", in click order, so the
        // first is Rate's.
        string[] opened = Output.Split('\n').Where(line => line.StartsWith("open ")).ToArray();
        Assert.Equal(4, opened.Length);
        Assert.StartsWith("open market://details?id=", opened[0]);
        Assert.All(opened.Skip(1), line => Assert.StartsWith("open https://", line));
        // All four addresses differ.
        Assert.Equal(4, opened.Distinct().Count());
    }
}
