/*
 * Checks the rules of a round in Map_0: the deal, taking a neighbour of the reference, drawing,
 * buying five draws, undo, replay and the idle hint. Cards are found by name, Carte_0 to Carte_9,
 * and their values are read from sprite names. Where a test needs set values it rewrites them with
 * Carte.ChangeSprite. Program.Wait(1) after a take lets the card finish leaving before the next
 * check.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
    static readonly string[] Cards = Enumerable.Range(0, 10).Select(i => "Carte_" + i).ToArray();

    /// <summary>
    /// A covered card shows the back and has its collider off, so a tap cannot take it.
    /// </summary>
    static bool Covered(string card)
    {
        return Sprite(card) == "back" && !GameObject.Find(card).GetComponent<BoxCollider>().enabled;
    }

    static int Number(string text)
    {
        return int.Parse(Text(text));
    }

    [Fact]
    public void DealShowsTheBackOfCoveredCardsAndAnOpenNeighbourOfTheReferenceIsTaken()
    {
        PlayLevelZero();

        IEnumerable<int> values = Cards.Select(c => GameObject.Find(c).GetComponent<Carte>().IndiceCarte);
        // No value appears more than twice in the deal.
        Assert.All(values.GroupBy(v => v), value => Assert.True(value.Count() <= 2));
        // The first four cards are dealt open and the other six covered.
        Assert.All(Cards.Take(4), card => Assert.False(Covered(card)));
        Assert.All(Cards.Skip(4), card => Assert.True(Covered(card)));

        string card = DrawUntilPlayable();
        int value = Value(card);
        int score = Number("NbScore");
        Program.Tap(card);
        // Taking a card adds 2 points.
        Assert.Equal(score + 2, Number("NbScore"));
        Assert.Contains("sound good", Output);

        // After a second the taken card is gone and its value has become the reference.
        Program.Wait(1);
        Assert.Null(GameObject.Find(card));
        Assert.Equal(value, Value("Carte Reference"));
    }

    [Fact]
    public void NeighbourRuleWrapsRoundAndAWrongCardShakesWithTheBadSound()
    {
        PlayLevelZero();
        // Draws until the reference is 0, so the values set below can test the wrap past 11.
        for (int i = 0; i < 100 && Value("Carte Reference") != 0; i++)
        {
            DrawOrBuy();
        }
        // With reference 0, 11 and 1 are neighbours through the wrap, while 10 is two away. Taking
        // Carte_0 (11), then Carte_3 (0), then Carte_1 (1) is a valid chain: (0 - 11 + 12) % 12 =
        // 1. It leaves the reference at 1.
        int[] values = { 11, 1, 10, 0 };
        for (int i = 0; i < 4; i++)
        {
            GameObject.Find(Cards[i]).GetComponent<Carte>().ChangeSprite(values[i]);
        }

        Program.Tap("Carte_2");
        Assert.Contains("sound bad", Output);
        Assert.Contains("Carte_2 plays Vibration", Output);
        Assert.NotNull(GameObject.Find("Carte_2"));

        foreach (string card in new[] { "Carte_0", "Carte_3", "Carte_1" })
        {
            Program.Tap(card);
            Program.Wait(1);
            Assert.Null(GameObject.Find(card));
        }
        Assert.Equal(1, Value("Carte Reference"));
    }

    [Fact]
    public void DrawCostsAPointButNotBelowZeroAndGivesANewReference()
    {
        PlayLevelZero();
        int reference = Value("Carte Reference");
        Program.Tap("Carte List");

        // One draw of 15 leaves 14, and the score stays at 0 instead of going to -1.
        Assert.Equal(14, Number("NbCarte"));
        Assert.Equal(0, Number("NbScore"));
        Assert.NotEqual(reference, Value("Carte Reference"));
        Assert.Contains("sound card", Output);

        Program.Tap(DrawUntilPlayable());
        Program.Wait(1);
        int score = Number("NbScore");
        Program.Tap("Carte List");
        // Once the score is above zero, a draw costs one point.
        Assert.Equal(score - 1, Number("NbScore"));
    }

    [Fact]
    public void DrawingWithNoDrawsLeftLosesTheRound()
    {
        PlayLevelZero();
        for (int i = 0; i < 15; i++)
        {
            Program.Tap("Carte List");
        }
        // With no draws left but an open neighbour still on the table, the round goes on.
        Assert.Equal(0, Number("NbCarte"));
        Assert.NotNull(Playable());
        Assert.False(RecapShown);

        Program.Tap("Carte List");
        Assert.Equal("Pas de chance", Text("Recap_NewScore"));
    }

    [Fact]
    public void UndoBringsTheCardBackTakesItsPointsRestoresTheReferenceAndClosesItsCover()
    {
        PlayLevelZero();
        GameObject taken = null;
        Vector3 place = new Vector3();
        string opened = null;
        int reference = 0;
        // Repeats takes until one of them uncovers a covered card, so that undo has a cover to
        // close.
        for (int i = 0; i < 20 && opened == null; i++)
        {
            taken = GameObject.Find(DrawUntilPlayable());
            place = taken.transform.position;
            reference = Value("Carte Reference");
            string[] covered = Cards.Where(c => GameObject.Find(c) && Covered(c)).ToArray();
            Program.Tap(taken.name);
            Program.Wait(1);
            opened = covered.FirstOrDefault(c => !Covered(c));
        }
        Assert.NotNull(opened);
        int score = Number("NbScore");

        Program.Click("Undo");
        Program.Wait(1);
        Assert.True(taken.activeSelf);
        Assert.Equal(place, taken.transform.position);
        // Undo takes back the 2 points of the take.
        Assert.Equal(score - 2, Number("NbScore"));
        Assert.Equal(reference, Value("Carte Reference"));
        // The card that the take uncovered is covered again.
        Assert.True(Covered(opened));
    }

    [Fact]
    public void UndoIsRefusedAfterADraw()
    {
        PlayLevelZero();
        string card = DrawUntilPlayable();
        Program.Tap(card);
        Program.Wait(1);
        // A draw after the take makes the next undo do nothing.
        Program.Tap("Carte List");
        int score = Number("NbScore");

        Program.Click("Undo");
        Program.Wait(1);
        Assert.Null(GameObject.Find(card));
        Assert.Equal(score, Number("NbScore"));
    }

    [Fact]
    public void FiveMoreDrawsCostTwoPointsWithNoFloorAndGiveAFreshReference()
    {
        PlayLevelZero();
        int reference = Value("Carte Reference");
        Program.Click("More5");

        // Buying gives 15 + 5 = 20 draws and costs 2 points from 0, giving -2: no floor here,
        // unlike a draw.
        Assert.Equal(20, Number("NbCarte"));
        Assert.Equal(-2, Number("NbScore"));
        Assert.NotEqual(reference, Value("Carte Reference"));
    }

    // The reference at the start, then after each draw.
    static List<int> DrawAndRecordReferences(int draws)
    {
        List<int> references = new List<int> { Value("Carte Reference") };
        for (int i = 0; i < draws; i++)
        {
            Program.Tap("Carte List");
            references.Add(Value("Carte Reference"));
        }
        return references;
    }

    [Fact]
    public void ReplayShowsTheSkippedReferencesInOrder()
    {
        PlayLevelZero();
        int reference = Value("Carte Reference");
        // Replay before any draw changes neither the reference nor the draws.
        Program.Click("Replay");
        Assert.Equal(reference, Value("Carte Reference"));
        Assert.Equal(15, Number("NbCarte"));

        List<int> references = DrawAndRecordReferences(3);

        // After three draws, replay goes back to the first reference. NbCarte shows 2, the later
        // references still to step through, and each draw steps to the next in order.
        Program.Click("Replay");
        Assert.Equal(references[0], Value("Carte Reference"));
        Assert.Equal(2, Number("NbCarte"));
        Program.Tap("Carte List");
        Assert.Equal(references[1], Value("Carte Reference"));
        Program.Tap("Carte List");
        Assert.Equal(references[2], Value("Carte Reference"));
        Assert.Equal(0, Number("NbCarte"));
    }

    [Fact]
    public void TakingCardsInReplayDropsTheirReferenceOnceAndTheNextDrawShowsTheNextOne()
    {
        PlayLevelZero();
        List<int> references = DrawAndRecordReferences(2);
        Program.Click("Replay");
        // Sets Carte_0 one below the first reference and Carte_1 one below that. With a first
        // reference of 3, for example, they become 2 and 1, so both can be taken in turn.
        GameObject.Find("Carte_0").GetComponent<Carte>().ChangeSprite((references[0] + 11) % 12);
        GameObject.Find("Carte_1").GetComponent<Carte>().ChangeSprite((references[0] + 10) % 12);
        Program.Tap("Carte_0");
        Program.Wait(1);
        Program.Tap("Carte_1");
        Program.Wait(1);

        // After both takes, one draw shows the second reference and leaves none. A second replay
        // keeps it and doesn't bring the first back.
        Program.Tap("Carte List");
        Assert.Equal(references[1], Value("Carte Reference"));
        Assert.Equal(0, Number("NbCarte"));
        Program.Click("Replay");
        Assert.Equal(references[1], Value("Carte Reference"));
        Assert.Equal(0, Number("NbCarte"));
    }

    [Fact]
    public void AfterFourSecondsWithoutATapAPlayableCardMayShake()
    {
        PlayLevelZero();
        Assert.NotNull(DrawUntilPlayable());

        // Five seconds idle is past the four-second wait, so a playable card may shake.
        Program.Wait(5);
        Assert.Contains("plays Vibration", Output);
    }
}
