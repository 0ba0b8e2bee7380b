using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class CardManager : MonoBehaviour
{
    // Public parameters for tweaking
    public float rotation_speed = 0.5f;             // Modifies how much the card rotates when dragged
    public float max_displacement = 2;              // Modifies how far the card can be moved (relative to the original position)
    /// <summary>
    /// The card must be at least this far from its base x before an option text shows or a swipe
    /// counts.
    /// </summary>
    public float threshold_until_text = 0.5f;       // Modifies the delta x until the drag is null and the text is displayed
    /// <summary>
    /// Higher values slow the card's following of the cursor; a value of 0 divides by zero in
    /// MoveCard.
    /// </summary>
    public float linear_drag = 2;                   // How much the dragging slows down with distance

    // Initial variable values
    private string description = "Description";         // Description text of entire card
    private string option_default = "";                // Text when card is not dragged
    private string option_left = "Left option";         // Text if card is dragged left
    private string option_right = "Right option";       // Text if card is dragged right
    private string id = "DefaultId";                    // In case of texture loading fails

    // Deck object, holds current deck properties from JSON and acts as a queue
    private CardPile cardPile;
    // Holds the current active card
    private Card currentCard;
    // Holds the current pipeline stats
    private Stats stats;
    // Holds the requirements of the current level
    private Requirement req;

    private int finalScore;
    private int finalProfit;
    public GameObject endScreen;
    public GameObject newsScene;
    private bool gameEnded = false;

    // Marketing Phase switch
    private bool marketingPhase = false;

    private Dictionary<string, GameObject> statCanvases;
    private Dictionary<string, GameObject> statBars;

    // Movement
    private Vector3 mouse_base_pos;              // Click position (mouse_base)
    private Vector3 mouse_pos;                   // Position of cursor each frame
    private Vector3 delta_card_base_mouse_base;  // Difference of mouse_base with card position (card)
    private Vector3 card_base_pos;               // Original position of card
    private Vector3 card_pos;                    // Current position of card

    // PartEffect for coloured Parts appearing
    public GameObject partEffect;                // Motion effect when a part gets added to the CoffeeMachine.
    public GameObject pinkEffect;                // Motion effect when a player receives the Pink Part.
    public GameObject finalProduct;              // Contains finalproduct i.e. all coloured parts

    // Click check
    private bool click_on_card;

    // Boss reaction
    private Animator boss;
    private Animator news;
    private bool NewsAlarm = false;
    private bool NewsRobotArm = false;

    // Initialisation
    void Start()
    {
        // Throws if there is no child named "Boss" with an Animator.
        boss = gameObject.transform.Find("Boss").GetComponent<Animator>();
        cardPile = new CardPile();
        // Load Start JSON
        cardPile.loadFromJSON("Events");
        // Queues the first deck; the card drawn next needs a filled queue, or Dequeue throws.
        cardPile.shuffle(0);

        req = new Requirement();

        stats = new Stats();

        // Must run before the Card position is read and before StatsDisplay, because it sets the
        // texts and sprites of the first card.
        NewCard();

        // Position stuff
        card_base_pos = gameObject.transform.Find("Card").position;

        // If EndScreen or NewsScene is missing, Find returns null and the exception is swallowed;
        // later uses of these fields then fail again.
        try
        {
            endScreen = GameObject.Find("EndScreen");
            endScreen.SetActive(false);
            newsScene = GameObject.Find("NewsScene");
            newsScene.SetActive(false);

        } catch
        {
 
        }

        // Keys must match the Stats keys and the JSON affect fields, because the same strings
        // index stats, bars and highlights.
        statCanvases = new Dictionary<string, GameObject>()
        {
            { "Cost", GameObject.Find("StatCanvas/Cost") },
            { "Aesthetics", GameObject.Find("StatCanvas/Aesthetics") },
            { "Safety", GameObject.Find("StatCanvas/Safety") },
            { "Effectiveness", GameObject.Find("StatCanvas/Effectiveness") },
            { "Young", GameObject.Find("StatCanvas/Young") },
            { "Adult", GameObject.Find("StatCanvas/Adult") },
            { "Senior", GameObject.Find("StatCanvas/Senior") },
        };

        statBars = new Dictionary<string, GameObject>()
        {
            { "Cost", GameObject.Find("StatCanvas/Cost/Bar") },
            { "Aesthetics", GameObject.Find("StatCanvas/Aesthetics/Bar") },
            { "Safety", GameObject.Find("StatCanvas/Safety/Bar") },
            { "Effectiveness", GameObject.Find("StatCanvas/Effectiveness/Bar") },
            { "Young", GameObject.Find("StatCanvas/Young/Bar") },
            { "Adult", GameObject.Find("StatCanvas/Adult/Bar") },
            { "Senior", GameObject.Find("StatCanvas/Senior/Bar") },
        };

        StatsDisplay();


    }

    // Handles loading a sprite for part
    private void LoadSprite(Card c)
    {
        // Falls back to the FileNotFound sprite if there is no sprite named after the card id.
        Sprite sprite = Resources.Load<Sprite>("CardSprites/" + c.id);

        // Load background for card type
        Sprite cardback_sprite;
        switch(c.type)
        {
            case "event":
                cardback_sprite = Resources.Load<Sprite>("Card designs_0");
                break;
            case "part":
                cardback_sprite = Resources.Load<Sprite>("Card designs_1");
                break;
            case "marketing":
                cardback_sprite = Resources.Load<Sprite>("Card designs_2");
                break;
            default:
                cardback_sprite = Resources.Load<Sprite>("Card designs_0");
                break;

        }

        if (sprite)
        {
            // Changes part image
            gameObject.transform.Find("Card").transform
                .Find("CardCanvas").transform
                .Find("CardSprite").GetComponent<SpriteRenderer>().sprite = sprite;
        } else
        {
            gameObject.transform.Find("Card").transform
                .Find("CardCanvas").transform
                .Find("CardSprite").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("CardSprites/FileNotFound");
        }

        Debug.Log(cardback_sprite);
        // Adapt background image
        GameObject.Find("Card/CardCanvas/CardBackground")
            .GetComponent<SpriteRenderer>().sprite = cardback_sprite;
    }

    // Handles displaying canvas
    private void Display()
    {
        // Text
        gameObject.transform.Find("OverlayCanvas")
            .GetComponentInChildren<Text>().text = description;

        gameObject.transform.Find("Card")
            .GetComponentInChildren<Text>().text = option_default;


        LoadSprite(this.currentCard);
    }

    // Handles drawing new card from current card deck
    private void NewCard()
    {
        // Draw card
        this.currentCard = cardPile.drawCard();
        // Give information
        description = currentCard.desc;
        option_left = currentCard.descLeft;
        option_right = currentCard.descRight;
        id = currentCard.id;
        Debug.Log(id);

        // Speeding up coffee machine
        gameObject.transform.Find("CoffeeMachine").GetComponent<Animator>().speed = 1;

        // Display new card
        Display();
    }

    // Prints text when card is dragged further than threshold
    private void DisplayChoices()
    {
        Transform card_text_holder = gameObject.transform.Find("Card");


        // Both edges are inclusive, so a card exactly at the threshold already counts as a choice.
        if (card_pos.x <= -threshold_until_text + card_base_pos.x)
        // Left
        {
            card_text_holder.GetComponentInChildren<Text>().text = option_left;
        } else if (card_pos.x >= threshold_until_text + card_base_pos.x)
        // Right
        {
            card_text_holder.GetComponentInChildren<Text>().text = option_right;
        } else
        // Default
        {
            card_text_holder.GetComponentInChildren<Text>().text = option_default;
        }
    }

    // Get after click
    void OnMouseDown()
    {
        // Save click position
        mouse_base_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Update relative position of the click in card
        delta_card_base_mouse_base = mouse_base_pos - card_base_pos;    // represents delta pos of mouse_base to card's pos
        // Init mouse click for that card
        click_on_card = true;
    }

    // Let card follow mouse position
    private void MoveCard()
    {
        // Update card position
        card_pos = this.gameObject.transform.Find("Card").position;
        // Update position of mouse
        mouse_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition); // Save current position
        // Get delta pos of mouse of this frame to last frame
        Vector3 delta_mouse_pos = mouse_pos - (card_pos + delta_card_base_mouse_base);

        // Calc delta card-movement till threshold
        float dist_until_threshold = Mathf.Sign(mouse_pos.x - card_pos.x) * max_displacement + card_base_pos.x - card_pos.x;
        // Calc delta card-movement for this frame
        float delta_card_pos = Mathf.Sign(delta_mouse_pos.x) * Mathf.Min(Mathf.Abs(delta_mouse_pos.x / (10 * linear_drag)), Mathf.Abs(dist_until_threshold));

        // Check if card must stop moving
        if (card_pos.x + delta_card_pos <= card_base_pos.x + max_displacement & card_pos.x + delta_card_pos >= card_base_pos.x - max_displacement)
        {
            // Update new card position for x
            gameObject.transform.Find("Card").position = new Vector3(card_pos.x + delta_card_pos, card_pos.y);

            // Rotate card when moving
            this.gameObject.transform.Find("Card").rotation = Quaternion.Euler(-Vector3.forward * (card_pos.x - card_base_pos.x) * 10 * rotation_speed);
        }
    }

    // Handler for resetting card position
    private void ResetCard()
    {
        // Set mouse interaction flag for this card
        click_on_card = false;

        // Reset card position and rotation
        gameObject.transform.Find("Card").position = card_base_pos;
        gameObject.transform.Find("Card").rotation = Quaternion.Euler(Vector3.zero);

        // Reset text for this card
        gameObject.transform.Find("Card").GetComponentInChildren<Text>().text = option_default;
    }

    // Updates pipeline stats
    private void StatsDisplay()
    {
        List<string> statsVisible = new List<string>() { "Cost", "Aesthetics", "Safety", "Effectiveness" };
        List<string> statsVisibleMarketing = new List<string>() { "Cost", "Young", "Adult", "Senior" };

        List<string> current;

        if (marketingPhase)
        {
            current = statsVisibleMarketing;
        } else
        {
            current = statsVisible;
        }

        // Disable and enable canvas of stats that are currently displayed.
        foreach (KeyValuePair<string, GameObject> statCanvas in statCanvases)
        {
            statCanvas.Value.SetActive(current.Contains(statCanvas.Key));
        }

        // Calculate necessary scaling of bar
        int frame_height = 32;
        int frame_padding = 2;
        int avail_height = frame_height - 2 * frame_padding;

        // Update all stats bars
        foreach (string key in current)
        {
            GameObject g = statBars[key];
            // Assumes stats.get returns a fraction in [0,1]; for 0.5 the height is 14 and the
            // centre is -16+2+7=-7, so the bar grows upward from the bottom padding.
            float new_height = avail_height * stats.get(key);
            float new_position_y = -frame_height / 2f + frame_padding + new_height / 2f;

            // Resize
            g.transform.localScale = new Vector3(g.transform.localScale[0], new_height, 1);
            // Reposition
            g.transform.localPosition = new Vector3(g.transform.localPosition[0], new_position_y, -0.5f);
        }
    }

    // Handles choosing a card decision
    private void Decision()
    {
        // Moves through three stages: draws from the events deck until it is empty, then loads the
        // marketing deck once, then ends the game.
        if (!cardPile.isEmpty())
        {
            NewCard();
        }
        else if (!marketingPhase)
        {
            cardPile.loadFromJSON("Marketing");
            // Shuffling adds to the queue, and the queue is empty here, so only marketing cards
            // follow.
            cardPile.shuffle(0f);
            marketingPhase = true;
            GameObject.Find("StatCanvas/Phase").GetComponentInChildren<Text>().text = "Marketing Phase";
            NewCard();
        }
        else
        {
            // record final score
            finalScore = req.calculateScore(stats);
            finalProfit = req.calculateProfit(stats);
            // endScreen may be null if it was not found at Start; the resulting exception is
            // ignored, but the card is still hidden.
            try
            {
                endScreen.SetActive(true);
                ActivateEndscreen();
            } catch {
                // nothing
            }
            
            // Must run after the end screen is shown. Find only sees active objects, and hiding
            // the card also stops further swipes.
            GameObject.Find("Card").SetActive(false);
            gameEnded = true;
        }
        StatsDisplay();
    }

    // Adding Parts to CoffeeMachine and checking for other Motion Effects
    private void PartAdded(string part)
    {
        // A part name with no matching child under CoffeeMachine throws from Find, and this catch
        // only logs it.
        try
        {
            // If Part is Coloured (All but pink and none)
            if (part != "none" && part != "Pink")
            {
                Instantiate(partEffect, gameObject.transform.Find("CoffeeMachine").transform.Find(part).transform.position, Quaternion.identity);
                gameObject.transform.Find("CoffeeMachine").transform.Find(part).GetComponent<SpriteRenderer>().enabled = true;
                if (part == "AlarmLight")
                {
                    Debug.Log("AlarmLight");
                NewsAlarm= true;
                }else if (part == "RobotArm")
                {
                    NewsRobotArm = true;
                    Debug.Log("RobotArm");
                }
            } else if (part == "Pink")
            {
                    Instantiate(pinkEffect, gameObject.transform.Find("CoffeeMachine").transform.position, Quaternion.identity);
                    // Tints the overlay pink (RGB 255,100,200) and sets the boss's mood to 1.
                    gameObject.transform.Find("CoffeeMachine").gameObject.transform.Find("CoffeeMachineOverlay").GetComponent<SpriteRenderer>().color = new Color(1, 0.392f, 0.7843f);
                    boss.SetInteger("Mood", 1);
                }
            
        } catch
        {
            Debug.Log("Part is named to do something, but there was no function for it.");
        }
    }

    private void ActivateEndscreen()
    {
        // Stars
        GameObject[] star = new GameObject[] { GameObject.Find("EndScreen/Star1"), GameObject.Find("EndScreen/Star2"), GameObject.Find("EndScreen/Star3") };

        for (int i = 0; i < 3; i++)
        {
            // Star i shows only when finalScore is at least i+1, so a score of 0 shows none and a
            // score of 3 or more shows all three.
            star[i].gameObject.SetActive(i + 1 <= finalScore);
        }

        // Profit
        GameObject.Find("TextProfitValue").GetComponentInChildren<Text>().text = finalProfit.ToString("€#,0");

        // Move CoffeeMachine to center
        gameObject.transform.Find("CoffeeMachine").transform.position = new Vector3(3f, -0.5f);
    }


    // Dynamically highlight stat canvases when a card is being dragged
    private void HighlightStats(List<string> highlights)
    {
        // Definitions
        Vector3 highlight_vector = new Vector3(1.25f, 1.25f, 1f);
        Vector3 default_vector = new Vector3(1f, 1f, 1f);

        // Go through all stat-canvases & highlight if neccesary
        foreach (KeyValuePair<string, GameObject> statCanvasKV in statCanvases)
        {
            if (highlights.Contains(statCanvasKV.Key))
            {
                statCanvasKV.Value.transform.localScale = highlight_vector;
            } else
            {
                statCanvasKV.Value.transform.localScale = default_vector;
            }
        }
    }

    private void BossReactionSafety(Dictionary<string, float> affect)
    {
        // Only the Safety effect changes the boss's mood; a card with no Safety key, or a zero
        // value, leaves the mood unchanged.
        if (affect.ContainsKey("Safety"))
        {
            if (affect["Safety"] > 0)
            {
                boss.SetInteger("Mood", 1);
            }
            else if (affect["Safety"] < 0)
            {
                boss.SetInteger("Mood", -1);
            }
        }
    }

    // Dynamic updating stuff
    void Update()
    {
        // This is for draggin of an card
        if (click_on_card)
        {
            // DisplayChoices runs before MoveCard, so the text and highlights use last frame's
            // card_pos.
            DisplayChoices();
            MoveCard();

            if (card_pos.x <= -threshold_until_text + card_base_pos.x)
            // Left
            {
                HighlightStats(currentCard.getLeftNotZero());
            }
            else if (card_pos.x >= threshold_until_text + card_base_pos.x)
            // Right
            {
                HighlightStats(currentCard.getRightNotZero());
            } else
            {
                HighlightStats(new List<string>());
            }

            if (Input.GetMouseButtonUp(0))   // Lift off from this card
            {
                // Within each branch, the order is: boss reaction and stat update, then the part
                // effect, then Decision, which may draw the next card or end the game.
                if (card_pos.x <= -threshold_until_text + card_base_pos.x)
                // Left
                {
                    Debug.Log("Left Choice");
                    BossReactionSafety(currentCard.affectLeft);
                    stats.cardLeft(currentCard);
                    PartAdded(currentCard.partLeft);
                    
                    // Check if deck is empty
                    Decision();
                }
                else if (card_pos.x >= threshold_until_text + card_base_pos.x)
                // Right
                {
                    Debug.Log("Right Choice");
                    BossReactionSafety(currentCard.affectRight);
                    stats.cardRight(currentCard);
                    PartAdded(currentCard.partRight);
                    // Check if deck is empty
                    Decision();
                }

                // Always runs on release, so a drop inside the threshold just snaps the card back
                // and makes no choice.
                ResetCard();
            }
        }

        // Runs on every space press once the game ends; it fails if newsScene was not found at
        // Start.
        if (gameEnded && Input.GetKeyDown("space"))
        {
            newsScene.SetActive(true);
            news = gameObject.transform.Find("OverlayCanvas").transform.Find("NewsScene").GetComponent<Animator>();
            news.SetBool("NewsAlarm", NewsAlarm);
            news.SetBool("NewsRobotArm", NewsRobotArm);
                
        }
    }
}
