/*
 * Checks the card decks and the scoring through the card classes directly. Decks come from
 * GameScene.Deck, which loads a JSON deck into a CardPile, shuffles it and draws it empty, so each
 * test sees every card of a deck once. The tests then look at the Test script's printout, the
 * Stats kept by choices, and Requirement's score and profit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DeckTests
{
    [Fact]
    public void TestScriptPrintsTwoShuffledEventCards()
    {
        // Debug.Log writes to the console, so swapping Console.Out catches what the Test script
        // prints; the finally puts the old writer back even if Start throws, so other tests don't
        // write into this one.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            GameObject test = new GameObject("Test");
            test.AddComponent<Test>();
            test.SendMessage("Start");
        }
        finally
        {
            Console.SetOut(console);
        }
        // ToDictionary throws if two cards share an id.
        Dictionary<string, Card> deck = GameScene.Deck(new CardPile(), "Events").ToDictionary(c => c.id);
        // Each printed card starts with "ID: ", so splitting on it gives one block per card, and
        // RemoveEmptyEntries drops the empty text before the first one.
        string[] printed = output.ToString().Split("ID: ", StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(2, printed.Length);
        Assert.NotEqual(printed[0].Split('\n')[0], printed[1].Split('\n')[0]);
        foreach (string block in printed)
        {
            // A block's first line is the card id, and deck[lines[0]] throws if it names no Events
            // card; from each line that starts with "Affect", the assert below keeps the text
            // between its first space and first comma, so "Affect Safety, ..." gives "Safety".
            string[] lines = block.Split('\n');
            Card card = deck[lines[0]];
            Assert.Contains("Type: " + card.type, lines);
            Assert.Contains("Desc: " + card.desc, lines);
            // Only the non-zero effects, each with its stat
            Assert.Equal(card.getLeftNotZero().Concat(card.getRightNotZero()),
                lines.Where(l => l.StartsWith("Affect")).Select(l => l.Substring(l.IndexOf(' ') + 1, l.IndexOf(',') - l.IndexOf(' ') - 1)));
        }
    }

    [Fact]
    public void ShuffledDeckQueuesEveryCardOnce()
    {
        // Sorting takes away the shuffle order, so this passes only if each of the five ids comes
        // out exactly once.
        Assert.Equal(new[] { "AlarmLight", "Deadline", "MilkFrother", "PinkPaint", "RobotArm" },
            GameScene.Deck(new CardPile(), "Events").Select(c => c.id).OrderBy(id => id));
    }

    [Fact]
    public void MarketingDeckLoadedOnceEventsAreDrawnQueuesOnlyMarketingCards()
    {
        CardPile pile = new CardPile();
        // The pile is drawn empty first, so loading Marketing into the same pile must give only
        // the three marketing cards and none of the events.
        GameScene.Deck(pile, "Events");
        List<Card> marketing = GameScene.Deck(pile, "Marketing");
        Assert.Equal(3, marketing.Count);
        Assert.All(marketing, c => Assert.Equal("marketing", c.type));
    }

    [Fact]
    public void DeckWithNoFileThrows()
    {
        Assert.ThrowsAny<Exception>(() => new CardPile().loadFromJSON("NoSuchDeck"));
    }

    [Fact]
    public void ChoicesAddTheirEffectsClampedToZeroToOne()
    {
        foreach (Card card in GameScene.Deck(new CardPile(), "Events"))
        {
            Stats stats = new Stats();
            Dictionary<string, float> start = card.affectLeft.Keys.ToDictionary(k => k, k => stats.get(k));
            // Ten choices in a row all move a stat the same way, so clamping after each step gives
            // the same result as clamping the total; from 0.5 with an effect of -0.1 the expected
            // value is Clamp(-0.5, 0, 1) = 0.
            for (int i = 0; i < 10; i++)
            {
                stats.cardLeft(card);
            }
            foreach (KeyValuePair<string, float> effect in card.affectLeft)
            {
                Assert.Equal(Math.Clamp(start[effect.Key] + 10 * effect.Value, 0, 1), stats.get(effect.Key), 4);
            }
        }
        // A stat name that Stats doesn't hold throws instead of being added.
        Assert.Throws<KeyNotFoundException>(() => new Stats().add("Price", 0.1f));
    }

    [Fact]
    public void ScoreChecksAudienceClientAndProfessorAtTheirBounds()
    {
        Requirement req = new Requirement();
        Stats stats = new Stats();
        stats.set("Adult", stats.high);
        stats.set("Cost", stats.low);
        stats.set("Effectiveness", stats.high);
        stats.set("Safety", stats.high);
        // With every stat exactly on its bound the score is 3, so the bounds count as met.
        Assert.Equal(3, req.calculateScore(stats));
        // Each one just past its bound fails one check
        foreach ((string stat, float value) in new[] { ("Adult", stats.high - 0.01f), ("Cost", stats.low + 0.01f), ("Effectiveness", stats.high - 0.01f), ("Safety", stats.high - 0.01f) })
        {
            float before = stats.get(stat);
            // Only one stat is moved off its bound at a time and then put back, so each pass loses
            // exactly one point.
            stats.set(stat, value);
            Assert.Equal(2, req.calculateScore(stats));
            stats.set(stat, before);
        }
    }

    [Fact]
    public void ProfitFollowsTheFormula()
    {
        Stats stats = new Stats();
        foreach (string stat in new[] { "Cost", "Aesthetics", "Effectiveness", "Young", "Adult", "Senior" })
        {
            stats.set(stat, 0.5f);
        }
        // Every other stat stays at 0.5; the 0.25 here is what the Safety factor of 0.575 in the
        // sum below comes from.
        stats.set("Safety", 0.25f);
        // Cost 1 - 1/(1+e^1.5) = 0.817574, Aesthetics 1, Safety 0.575, Effectiveness 0.625, each
        // audience modifier 1: young 0.2*1e6*0.240216 = 48043.26, adult 0.2*5e6*0.183635*4 =
        // 734539.57, senior 0.2*2e6*0.186844 = 74737.64; the sum times (0.5 + 0.05) = 471526.26
        Assert.Equal(471526, new Requirement().calculateProfit(stats));
    }
}
