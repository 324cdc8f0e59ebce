/*
 * Checks the end-of-round recap. A win or loss reached by real play shows its texts, and RecapQuit
 * or RecapRedo decides what progress is recorded. WinRound and LoseRound from GameTest play the
 * round up to the recap. The tests then compare the records for levels 0 and 1 and, after a quit,
 * the saved file.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RecapTests : GameTest
{
    [Fact]
    public void TakingEveryCardShowsTheWinRecap()
    {
        PlayLevelZero();
        WinRound();

        Assert.Equal("Bien joué!", Text("Recap_OldScore"));
        Assert.NotNull(GameObject.Find("RecapQuit"));
    }

    [Fact]
    public void StuckWithNoDrawsLeftShowsTheLossRecap()
    {
        PlayLevelZero();
        // Fifteen draws use up the deal's draws. Then open neighbours are taken until none is left
        // and the round is lost.
        for (int i = 0; i < 15; i++)
        {
            Program.Tap("Carte List");
        }
        for (int i = 0; i < 20 && !RecapShown; i++)
        {
            if (Playable() != null)
            {
                Program.Tap(Playable());
            }
            Program.Wait(1);
        }

        Assert.Equal("Pas de chance", Text("Recap_NewScore"));
        Assert.Equal("essaye encore!", Text("Recap_OldScore"));
    }

    [Fact]
    public void RecapQuitAfterAWinRecordsAPlainWinAndOpensTheLevelMap()
    {
        PlayLevelZero();
        WinRound();
        Program.Click("RecapQuit");

        Assert.Equal("LevelMap", Application.loadedLevelName);
        Assert.True(Progress(0).isFinished);
        // A win quit records the plain-win score of 10 and unlocks level 1.
        Assert.Equal(10, Progress(0).iScore);
        Assert.True(GameObject.Find("Level_1").GetComponent<Button>().interactable);
        Assert.Contains("<isFinished>true</isFinished>", File.ReadAllText(Application.persistentDataPath + "/savedGames.gd"));
    }

    [Fact]
    public void RecapQuitAfterALossRecordsAQuitShowsTheInterstitialAndOpensTheLevelMap()
    {
        PlayLevelZero();
        LoseRound();
        Program.Click("RecapQuit");

        Assert.Equal("LevelMap", Application.loadedLevelName);
        Assert.Contains("interstitial YOUR_DEFAULT_INTERSTITIAL_AD_UNIT_ID shown", Output);
        Assert.False(Progress(0).isFinished);
        // A quit after a loss records a score of 1 but does not finish the level.
        Assert.Equal(1, Progress(0).iScore);
        Assert.False(GameObject.Find("Level_1").GetComponent<Button>().interactable);
        Assert.Contains("<iScore>1</iScore>", File.ReadAllText(Application.persistentDataPath + "/savedGames.gd"));
    }

    [Fact]
    public void RecapRedoAfterAWinRecordsTheWinAndDealsAgain()
    {
        PlayLevelZero();
        WinRound();
        GameObject root = GameObject.Find("Root");
        Program.Click("RecapRedo");

        Assert.Equal("Map_0", Application.loadedLevelName);
        Assert.NotSame(root, GameObject.Find("Root"));
        Assert.False(RecapShown);
        // The draw count is back at 15, so the redo dealt a fresh round.
        Assert.Equal("15", Text("NbCarte"));
        Assert.True(Progress(0).isFinished);
        // Redo after a win records it as a quit does, so level 1 opens.
        Assert.False(Progress(1).isBlocked);
    }

    [Fact]
    public void RecapRedoAfterALossRecordsNothing()
    {
        PlayLevelZero();
        LoseRound();
        GameObject root = GameObject.Find("Root");
        Program.Click("RecapRedo");

        Assert.Equal("Map_0", Application.loadedLevelName);
        Assert.NotSame(root, GameObject.Find("Root"));
        Assert.False(Progress(0).isFinished);
        // After a loss the next level stays blocked.
        Assert.True(Progress(1).isBlocked);
    }
}
