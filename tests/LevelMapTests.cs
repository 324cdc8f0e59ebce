/*
 * Checks the level map: which level buttons are open, their labels and images, and how wins,
 * restarts and reloads update GameInfo's SaveListMapGame and savedGames.gd. Outcomes come from the
 * level scene's win buttons, such as JustWin and WinOneStar, not from playing cards. Progress is
 * checked three ways: the record in memory through Progress, the file text through SavedGames, and
 * the buttons after the map loads again.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelMapTests : GameTest
{
    static Button Level(int i)
    {
        return GameObject.Find("Level_" + i).GetComponent<Button>();
    }

    static string Image(int i)
    {
        return GameObject.Find("Level_" + i).GetComponent<Image>().sprite.name;
    }

    /// <summary>
    /// Read from disk on each use, so asserts see what was last written, not the state held in
    /// memory.
    /// </summary>
    static string SavedGames
    {
        get { return File.ReadAllText(Application.persistentDataPath + "/savedGames.gd"); }
    }

    [Fact]
    public void LevelMapShowsLevelZeroOpenAndTheOthersLockedThenBackReturnsToTheStartScreen()
    {
        Program.Start();
        Program.Click("Play");

        Assert.True(Level(0).interactable);
        Assert.Equal("Level 0", Image(0));
        // Every level after 0 starts locked, up to the host's Scenes.Levels.
        for (int i = 1; i < Scenes.Levels; i++)
        {
            Assert.False(Level(i).interactable);
            Assert.Equal("Blocked", Image(i));
        }

        // A click on a locked level leaves the scene unchanged.
        Program.Click("Level_1");
        Assert.Equal("LevelMap", Application.loadedLevelName);
        Program.Click("Back");
        Assert.Equal("StartMap", Application.loadedLevelName);
    }

    [Fact]
    public void LevelMapShowsTheStarsWonAndTheDebugConfigurationOpensEveryLevel()
    {
        PlayLevelZero();
        Program.Click("WinTwoStar");
        // Set after the win and before the reload, so the newly built map reads the debug
        // configuration.
        GameInfo.Instance.GAMEINFOCONFIGURATION = GameInfo.GameInfoConfiguration.GameInfo_Debug;
        Load("LevelMap");

        // Two stars on level 0 show as "0**". Level 1, open but not yet played, shows "1U".
        Assert.Equal("0**", Text("Level_0_Text"));
        Assert.Equal("1U", Text("Level_1_Text"));
        Assert.Equal("Level 2", Image(2));
        // In debug even level 8, the last one, is open.
        Assert.True(Level(8).interactable);
    }

    [Fact]
    public void ChoosingAnOpenLevelMarksItPlayingSavesHidesTheBannerAndLoadsIt()
    {
        PlayLevelZero();

        Assert.Equal("Map_0", Application.loadedLevelName);
        Assert.Contains("banner hidden", Output);
        Assert.Contains("<isPlaying>true</isPlaying>", SavedGames);
        Assert.True(Progress(0).isPlaying);
    }

    [Fact]
    public void PlainWinFinishesTheLevelUnlocksTheNextSavesAndOpensTheLevelMap()
    {
        PlayLevelZero();
        Program.Click("JustWin");

        Assert.Equal("LevelMap", Application.loadedLevelName);
        Assert.True(Progress(0).isFinished);
        // A plain win scores 10.
        Assert.Equal(10, Progress(0).iScore);
        Assert.True(Level(1).interactable);
        Assert.Contains("<isFinished>true</isFinished>", SavedGames);
    }

    [Fact]
    public void StarsAndBestScoreAreKeptAndNeverLowered()
    {
        // Three stars score 40. The later one-star, two-star and plain wins lower neither the
        // score nor the stars, in memory or in the file.
        PlayLevelZero();
        Program.Click("WinThreeStar");
        Assert.Equal(40, Progress(0).iScore);
        Assert.Equal(3, Progress(0).WinStars);
        Assert.True(Level(1).interactable);

        Program.Click("Level_0");
        Program.Click("WinOneStar");
        Assert.Equal(40, Progress(0).iScore);
        Assert.Equal(3, Progress(0).WinStars);

        Program.Click("Level_0");
        Program.Click("WinTwoStar");
        Program.Click("Level_0");
        Program.Click("JustWin");
        Assert.Equal(3, Progress(0).WinStars);
        Assert.Contains("<WinStars>3</WinStars>", SavedGames);
    }

    [Fact]
    public void WinningTheLastLevelUnlocksNothing()
    {
        Program.Start();
        // The last level is loaded directly after the start.
        Load("Map_8");
        Program.Click("WinOneStar");

        Assert.Equal("LevelMap", Application.loadedLevelName);
        Assert.True(Progress(8).isFinished);
        // No record is added for a level beyond the last.
        Assert.Equal(Scenes.Levels, GameInfo.Instance.SaveListMapGame.Count);
    }

    [Fact]
    public void RestartMapIsHiddenOutsideDebugAndRestartsTheLevelInDebug()
    {
        PlayLevelZero();
        Assert.Null(GameObject.Find("RestartMap"));

        GameInfo.Instance.GAMEINFOCONFIGURATION = GameInfo.GameInfoConfiguration.GameInfo_Debug;
        Load("Map_0");
        GameObject root = GameObject.Find("Root");
        Program.Click("RestartMap");

        Assert.Equal("Map_0", Application.loadedLevelName);
        // A different Root shows the scene was built again, not left as it was.
        Assert.NotSame(root, GameObject.Find("Root"));
        Assert.False(Progress(0).isFinished);
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        PlayLevelZero();
        Program.Click("JustWin");

        // Engine.Reset clears the objects but keeps persistentDataPath, so this start reads the
        // saved progress back.
        Engine.Reset();
        Program.Start();
        Program.Click("Play");
        Assert.True(Level(1).interactable);
        Assert.False(Level(2).interactable);
    }

    [Fact]
    public void AnUnreadableProgressFileKeepsTheDefaults()
    {
        // A file that is not a saved game leaves the defaults: level 0 open, level 1 locked, one
        // record per level.
        File.WriteAllText(Application.persistentDataPath + "/savedGames.gd", "not a saved game");
        Program.Start();
        Program.Click("Play");

        Assert.True(Level(0).interactable);
        Assert.False(Level(1).interactable);
        Assert.Equal(Scenes.Levels, GameInfo.Instance.SaveListMapGame.Count);
    }
}
