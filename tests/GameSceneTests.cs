/*
 * Plays the example's game scene through CardManager and checks what the screen shows.
 * ChoosePartSide reads the shown card's description, drags it left or right by 3 units, and makes
 * the same choice on a separate Stats, so the mirror's values give the expected bars, score and
 * profit. Each test builds its own GameScene, whose scene load clears the objects the one before
 * it made.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Through CardManager in the example's scene
public class GameSceneTests
{
    /// <summary>
    /// Built once for the class; cards is keyed by description, so ToDictionary throws on two cards
    /// with the same desc, and scene.Description maps the overlay text back to its card.
    /// </summary>
    private static readonly List<Card> events = GameScene.Deck(new CardPile(), "Events");
    private static readonly Dictionary<string, Card> cards =
        events.Concat(GameScene.Deck(new CardPile(), "Marketing")).ToDictionary(c => c.desc);

    // Drags the card shown to the side that adds a part, else right, and makes the same choice on
    // the mirror; returns the card and whether it went left
    private static (Card, bool) ChoosePartSide(GameScene scene, Stats mirror)
    {
        Card card = cards[scene.Description];
        // Left when the left side names a part; otherwise right, whose part may itself be "none".
        bool left = card.partLeft != "none";
        // Three units is past the drop threshold, while DropInsideTheThresholdPutsTheCardBack
        // shows that 0.3 is not.
        scene.Drag(left ? -3 : 3);
        if (left)
        {
            mirror.cardLeft(card);
        }
        else
        {
            mirror.cardRight(card);
        }
        return (card, left);
    }

    [Fact]
    public void RoundThroughBothDecksEndsWithStarsProfitAndNews()
    {
        GameScene scene = new GameScene();
        Stats mirror = new Stats();
        foreach (Card card in events)
        {
            Assert.Equal("Events Phase", scene.Phase);
            ChoosePartSide(scene, mirror);
        }
        Assert.Equal("Marketing Phase", scene.Phase);
        // Bars lists only the active bars, so in the marketing phase these four are all that stay
        // shown.
        Assert.Equal(new[] { "Cost", "Young", "Adult", "Senior" }, scene.Bars().Keys);
        // One drag for each marketing card: the count of all cards less the events.
        for (int i = 0; i < cards.Count - events.Count; i++)
        {
            Assert.False(scene.Ended);
            ChoosePartSide(scene, mirror);
        }
        Assert.True(scene.Ended);
        Assert.False(scene.Card.gameObject.activeInHierarchy);
        Requirement req = new Requirement();
        Assert.Equal(2, req.calculateScore(mirror));
        Assert.Equal(2, scene.Stars);
        // The format groups thousands by the current culture, so under a culture with comma
        // grouping 471526 gives "€471,526".
        Assert.Equal(req.calculateProfit(mirror).ToString("€#,0"), scene.Profit);

        scene.Space();
        Assert.True(scene.News("NewsAlarm"));
        Assert.True(scene.News("NewsRobotArm"));
    }

    [Fact]
    public void DropInsideTheThresholdPutsTheCardBack()
    {
        GameScene scene = new GameScene();
        string description = scene.Description;
        Vector3 start = scene.Card.position;
        Dictionary<string, float> bars = scene.Bars();
        scene.Drag(0.3f);
        Assert.Equal((start.x, start.y), (scene.Card.position.x, scene.Card.position.y));
        Assert.Equal(Quaternion.identity, scene.Card.rotation);
        // Text starts as null in the stub, so "" here means CardManager cleared the card's text.
        Assert.Equal("", scene.Card.GetComponent<Text>().text);
        Assert.Equal(description, scene.Description);
        Assert.Equal(bars, scene.Bars());
    }

    [Fact]
    public void ChoiceShowsItsOptionMovesTheStatsTheBossAndTheParts()
    {
        GameScene scene = new GameScene();
        Stats mirror = new Stats();
        int mood = 0;
        foreach (Card unused in events)
        {
            (Card card, bool left) = ChoosePartSide(scene, mirror);
            Dictionary<string, float> affect = left ? card.affectLeft : card.affectRight;
            string part = left ? card.partLeft : card.partRight;
            Assert.Equal(left ? card.descLeft : card.descRight, scene.OptionShown);
            // Sequences are compared in order, so the non-zero effects have to come out in the
            // card's own key order.
            Assert.Equal(affect.Where(a => a.Value != 0).Select(a => a.Key), scene.Highlighted);
            foreach (KeyValuePair<string, float> bar in scene.Bars())
            {
                // Each bar's height is 28 times the mirrored stat, to three decimals: a stat of
                // 0.5 gives 14.
                Assert.Equal(28 * mirror.get(bar.Key), bar.Value, 3);
            }
            // Pink is tested first, so a Pink part gives 1 even with a negative Safety; a Safety
            // effect of 0 keeps the mood of the card before.
            mood = part == "Pink" || affect["Safety"] > 0 ? 1 : affect["Safety"] < 0 ? -1 : mood;
            Assert.Equal(mood, scene.Mood);
            if (part != "none")
            {
                Assert.Contains(part, scene.Parts());
            }
        }
        // The colour is compared exactly, field by field.
        Assert.Equal(new Color(1, 0.392f, 0.7843f), scene.Tint);
    }
}
