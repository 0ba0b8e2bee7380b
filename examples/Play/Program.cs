// Does the engine's part for the game scene: builds the objects that CardManager looks up, calls
// Start, then plays each argument as frames. A number d drags the card d world units to the side
// (negative is left) and lets go; the word space presses the space key.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameScene
{
    // Frames the mouse is held to the side, enough for the card to come to rest
    public const int DragFrames = 200;
    public static readonly string[] StatNames = { "Cost", "Aesthetics", "Safety", "Effectiveness", "Young", "Adult", "Senior" };

    public readonly GameObject Manager;
    public readonly Transform Card;
    private readonly List<string> deckParts;
    private readonly GameObject statCanvas;
    private readonly GameObject endScreen;
    private readonly Transform coffeeMachine;
    private bool spacePressed;

    // What the card showed in the last frame before the release
    public string OptionShown = "";
    public List<string> Highlighted = new List<string>();

    public GameScene()
    {
        // The game scene, as MainMenu's Play loads it
        SceneManager.LoadScene(3);
        Manager = new GameObject("CardManager");
        Child(Manager, "Boss").AddComponent<Animator>();
        GameObject card = Child(Manager, "Card");
        card.AddComponent<Text>();
        GameObject cardCanvas = Child(card, "CardCanvas");
        Child(cardCanvas, "CardSprite").AddComponent<SpriteRenderer>();
        Child(cardCanvas, "CardBackground").AddComponent<SpriteRenderer>();
        Card = card.transform;
        GameObject overlay = Child(Manager, "OverlayCanvas");
        overlay.AddComponent<Text>();
        Child(overlay, "NewsScene").AddComponent<Animator>();
        GameObject machine = Child(Manager, "CoffeeMachine");
        machine.AddComponent<Animator>();
        machine.transform.position = new Vector3(6, 0);
        Child(machine, "CoffeeMachineOverlay").AddComponent<SpriteRenderer>();
        deckParts = DeckParts().ToList();
        foreach (string part in deckParts)
        {
            Child(machine, part).AddComponent<SpriteRenderer>().enabled = false;
        }
        coffeeMachine = machine.transform;

        statCanvas = new GameObject("StatCanvas");
        Child(statCanvas, "Phase").AddComponent<Text>().text = "Events Phase";
        foreach (string stat in StatNames)
        {
            Child(Child(statCanvas, stat), "Bar");
        }
        endScreen = new GameObject("EndScreen");
        Child(endScreen, "Star1");
        Child(endScreen, "Star2");
        Child(endScreen, "Star3");
        Child(endScreen, "TextProfitValue").AddComponent<Text>();

        // Set in the inspector
        CardManager cardManager = Manager.AddComponent<CardManager>();
        cardManager.partEffect = new GameObject("PartEffect");
        cardManager.pinkEffect = new GameObject("PinkEffect");
        Manager.SendMessage("Start");
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    // Loads and shuffles the deck, then draws until the pile is empty
    public static List<Card> Deck(CardPile pile, string name)
    {
        pile.loadFromJSON(name);
        pile.shuffle(0f);
        List<Card> cards = new List<Card>();
        while (!pile.isEmpty())
        {
            cards.Add(pile.drawCard());
        }
        return cards;
    }

    // The coloured parts that the decks name
    private static IEnumerable<string> DeckParts()
    {
        return Deck(new CardPile(), "Events").Concat(Deck(new CardPile(), "Marketing"))
            .SelectMany(c => new[] { c.partLeft, c.partRight })
            .Distinct()
            .Where(p => p != "none" && p != "Pink");
    }

    // The mouse goes down on the card, is held d to the side, then released
    public void Drag(float d)
    {
        // A hidden card can't be clicked
        if (!Card.gameObject.activeInHierarchy)
        {
            return;
        }
        Vector3 held = Card.position + new Vector3(d, 0);
        Input.SetFrame(Card.position, false);
        Manager.SendMessage("OnMouseDown");
        Input.SetFrame(held, false);
        for (int i = 0; i < DragFrames; i++)
        {
            Manager.SendMessage("Update");
        }
        OptionShown = Card.GetComponent<Text>().text;
        Highlighted = StatNames.Where(s => statCanvas.transform.Find(s).localScale.x > 1).ToList();
        Input.SetFrame(held, true);
        Manager.SendMessage("Update");
        Input.SetFrame(held, false);
    }

    public void Space()
    {
        Input.SetFrame(Input.mousePosition, false, KeyCode.Space);
        Manager.SendMessage("Update");
        Input.SetFrame(Input.mousePosition, false);
        spacePressed = true;
    }

    public string Description => Manager.transform.Find("OverlayCanvas").GetComponent<Text>().text;
    public string Phase => statCanvas.transform.Find("Phase").GetComponent<Text>().text;
    public int Mood => Manager.transform.Find("Boss").GetComponent<Animator>().GetInteger("Mood");
    public bool Ended => endScreen.activeInHierarchy;
    public int Stars => new[] { "Star1", "Star2", "Star3" }.Count(s => endScreen.transform.Find(s).gameObject.activeInHierarchy);
    public string Profit => endScreen.transform.Find("TextProfitValue").GetComponent<Text>().text;
    public Color Tint => coffeeMachine.Find("CoffeeMachineOverlay").GetComponent<SpriteRenderer>().color;

    public bool News(string flag)
    {
        return Manager.transform.Find("OverlayCanvas").Find("NewsScene").GetComponent<Animator>().GetBool(flag);
    }

    // The stat bars shown, by name and height
    public Dictionary<string, float> Bars()
    {
        return StatNames.Select(s => statCanvas.transform.Find(s))
            .Where(t => t.gameObject.activeInHierarchy)
            .ToDictionary(t => t.gameObject.name, t => t.Find("Bar").localScale.y);
    }

    // The coloured parts shown on the machine, and Pink where the machine is tinted
    public List<string> Parts()
    {
        List<string> parts = deckParts.Where(p => coffeeMachine.Find(p).GetComponent<SpriteRenderer>().enabled).ToList();
        if (!Tint.Equals(new Color(1, 1, 1)))
        {
            parts.Add("Pink");
        }
        return parts;
    }

    // What the screen shows
    public string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("Description: " + Description);
        s.AppendLine("Option before release: " + OptionShown + "; highlighted: " + string.Join(", ", Highlighted));
        s.AppendLine("Bars: " + string.Join(", ", Bars().Select(b => b.Key + " " + b.Value.ToString("0.##", CultureInfo.InvariantCulture))));
        s.AppendLine("Phase: " + Phase);
        s.AppendLine("Boss mood: " + Mood);
        s.AppendLine("Parts: " + string.Join(", ", Parts()));
        if (Ended)
        {
            s.AppendLine("Stars: " + Stars + "; profit: " + Profit);
        }
        if (spacePressed)
        {
            s.AppendLine("News: NewsAlarm " + News("NewsAlarm") + ", NewsRobotArm " + News("NewsRobotArm"));
        }
        return s.ToString();
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        GameScene scene = new GameScene();
        Console.Write(scene.Show());
        foreach (string arg in args)
        {
            Console.WriteLine("> " + arg);
            if (arg == "space")
            {
                scene.Space();
            }
            else
            {
                scene.Drag(float.Parse(arg, CultureInfo.InvariantCulture));
            }
            Console.Write(scene.Show());
        }
    }
}
