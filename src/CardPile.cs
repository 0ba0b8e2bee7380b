using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/*
 * Handles the current set of cards and retrieves new ones when user requests it.
 */
public class CardPile
{
    private string cardDirectory = "Cards";     // In Asset directory
    private List<Card> cardsAll;                // All cards of deck
    /// <summary>
    /// The queue is not cleared by shuffle, so loading a new deck only adds to whatever cards
    /// remain.
    /// </summary>
    Queue<Card> cards = new Queue<Card>();      // Inital shuffle

    /*
     * Class for handling affect dicitonaries from JSON
     */
    [System.Serializable]
    private class AffectData
    {
        public float Cost;
        public float Aesthetics;
        public float Safety;
        public float Effectiveness;
        public float Young;
        public float Adult;
        public float Senior;

        public Dictionary<string, float> toDict()
        {
            return new Dictionary<string, float>()
            {
                { "Cost", Cost },
                { "Aesthetics", Aesthetics },
                { "Safety", Safety },
                { "Effectiveness", Effectiveness },
                { "Young", Young },
                { "Adult", Adult },
                { "Senior", Senior },
            };
        }
    }

    [System.Serializable]
    private class CardData
    {
        public string id;
        public string type;
        public string description;
        public string descriptionLeft;
        public string descriptionRight;
        public AffectData affectLeft;
        public AffectData affectRight;
        /// <summary>
        /// JSON entries without a part keep "none", which PartAdded ignores.
        /// </summary>
        public string partLeft = "none";
        public string partRight = "none";

        public Card generateCard()
        {

            // A missing affect object in the JSON would leave affectLeft or affectRight null, and
            // toDict would then throw; omitted stat fields read as 0.
            return new Card(new Dictionary<string, object>() {
                { "id", id },
                { "type", type },
                { "description", description},
                { "descriptionLeft", descriptionLeft },
                { "descriptionRight", descriptionRight },
                { "affectLeft", affectLeft.toDict() },
                { "affectRight", affectRight.toDict() },
                { "partLeft", partLeft },
                { "partRight", partRight },
            });
        }
    }

    // Meta class, to extract all cards from Json
    [System.Serializable]
    private class ListCardData
    {
        public List<CardData> Cards;
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    // Handles file loading for a whole deck
    public void loadFromJSON(string pileName)
    {
        TextAsset cardsJson = Resources.Load<TextAsset>(cardDirectory + "/" + pileName);
        // Throws if no TextAsset exists under Resources/Cards with this name. Any previous
        // cardsAll list is replaced.
        ListCardData data = JsonUtility.FromJson<ListCardData>(cardsJson.text);
        cardsAll = new List<Card>();

        foreach(CardData cardD in data.Cards)
        {
            cardsAll.Add(cardD.generateCard());
        }
    }

    // Helper for building file path
    private string getCardFilePath(string filePath)
    {
        return cardDirectory + "/" + filePath + ".json";
    }

    // Handles getting new card from deck
    public Card drawCard()
    {
        // Throws InvalidOperationException on an empty queue; callers check isEmpty first.
        return cards.Dequeue();
    }

    public Card peekCard()
    {
        return cards.Peek();
    }

    // Shuffles deck & reloads queue
    public void shuffle(float difficulty)
    {
        // fisher yates / knuth shuffle
        for(int i = 0; i< cardsAll.Count; i++)
        {
            Card temp = cardsAll[i];
            // Range with ints excludes its upper bound, so the pick is in [i, Count), which keeps
            // the shuffle uniform.
            int randomIndex = UnityEngine.Random.Range(i, cardsAll.Count);
            cardsAll[i] = cardsAll[randomIndex];
            cardsAll[randomIndex] = temp;

        }

        // Refill queue
        for(int i = 0; i<cardsAll.Count; i++)
        {
            cards.Enqueue(cardsAll[i]);
        }
    }

    // Dev function for logging the queue size
    public void checkQueue()
    {
        Debug.Log(cards.Count);
    }

    // Checks if deck empty
    public bool isEmpty()
    {
        return cards.Count == 0;
    }
}
