using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is global: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with no objects, its own persistentDataPath folder, a local network, a known
// seed and the host's scene builders; what the stand-ins print is kept in Output.
public abstract class GameTest : IDisposable
{
    readonly TextWriter standardOutput = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        UnityEngine.Random.InitState(3);
        Console.SetOut(output);
    }

    protected string Output
    {
        get { return output.ToString(); }
    }

    protected static int Count(string text, string part)
    {
        return text.Split(part).Length - 1;
    }

    // Loads a scene as the engine would, with the frame that starts it.
    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Program.Wait(0.1f);
    }

    protected static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    protected static string Sprite(string name)
    {
        return GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name;
    }

    // The value that a card's face shows: its sprite is named by list and value; a covered card
    // shows the back.
    protected static int Value(string name)
    {
        return int.Parse(Sprite(name).Split(' ')[1]);
    }

    // An open card one above or below the reference, or null.
    protected static string Playable()
    {
        int reference = Value("Carte Reference");
        for (int i = 0; i < 10; i++)
        {
            string card = "Carte_" + i;
            if (GameObject.Find(card) && Sprite(card) != "back" && (Value(card) - reference + 12) % 12 is 1 or 11)
            {
                return card;
            }
        }
        return null;
    }

    protected static bool RecapShown
    {
        get { return GameObject.Find("Recap_NewScore"); }
    }

    protected static void PlayLevelZero()
    {
        Program.Start();
        Program.Click("Play");
        Program.Click("Level_0");
    }

    protected static GameInfo.SaveMapGame Progress(int level)
    {
        return GameInfo.Instance.SaveListMapGame[level];
    }

    // Draws, or buys five more draws before the last one, so that the round goes on.
    protected static void DrawOrBuy()
    {
        if (int.Parse(Text("NbCarte")) > 1)
        {
            Program.Tap("Carte List");
        }
        else
        {
            Program.Click("More5");
        }
    }

    protected static string DrawUntilPlayable()
    {
        for (int i = 0; i < 100 && Playable() == null; i++)
        {
            DrawOrBuy();
        }
        return Playable();
    }

    // Takes every card.
    protected static void WinRound()
    {
        for (int i = 0; i < 100 && !RecapShown; i++)
        {
            Program.Tap(DrawUntilPlayable());
            Program.Wait(1);
        }
        Assert.Equal("Vous avez gagné", Text("Recap_NewScore"));
    }

    protected static void LoseRound()
    {
        for (int i = 0; i < 100 && !RecapShown; i++)
        {
            Program.Tap("Carte List");
        }
        Assert.Equal("Pas de chance", Text("Recap_NewScore"));
    }

    public void Dispose()
    {
        Console.SetOut(standardOutput);
        Engine.Reset();
        Directory.Delete(Application.persistentDataPath, true);
    }
}
