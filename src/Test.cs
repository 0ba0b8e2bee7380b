using UnityEngine;

public class Test : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        CardPile cardPile = new CardPile();
        cardPile.loadFromJSON("Events");
        // A fixed argument, so the two cards printed can be compared between runs.
        cardPile.shuffle(0f);
        cardPile.drawCard().printData();
        cardPile.drawCard().printData();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
