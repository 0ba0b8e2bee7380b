/*
 * Holds one card's texts, its left and right stat effects and its part names, filled from a
 * string-keyed dictionary. Effects map stat names to amounts. The print and NotZero methods share
 * one rule: a zero amount counts as no effect, so the log and the returned key lists cover the
 * same stats.
 */
using System.Collections.Generic;
using UnityEngine;

public class Card
{

    public string id { get; set; }
    public string type { get; set; }
    public string desc { get; set; }
    public string descLeft { get; set; }
    public string descRight { get; set; }
    public Dictionary<string, float> affectLeft { get; set; }
    public Dictionary<string, float> affectRight { get; set; }
    public string partLeft { get; set; }
    public string partRight { get; set; }

    // Constructor
    public Card(Dictionary<string, dynamic> data)
    {
        // Each key must exist or the indexer throws, and dynamic values are converted at runtime,
        // so a value of the wrong type also fails here.
        id = data["id"];
        type = data["type"];
        desc = data["description"];
        descLeft = data["descriptionLeft"];
        descRight = data["descriptionRight"];
        affectLeft = data["affectLeft"];
        affectRight = data["affectRight"];

        partLeft = data["partLeft"];
        partRight = data["partRight"];
    }

    // Starting asset path
    public string getImagePath()
    {
        // For type "part" and id "A1" this gives "Card/partImages/A1.png".
        return "Card/" + type + "Images/" + id + ".png";
    }

    // Printing Card data
    public void printData()
    {
        string output = "";
        output += "ID: " + id + "\n";
        output += "Type: " + type + "\n";
        output += "Desc: " + desc + "\n";
        output += "DescLeft: " + descLeft + "\n";
        output += "DescRight: " + descRight + "\n";

        foreach(KeyValuePair<string, float> kvp in affectLeft)
        {
            if (kvp.Value != 0)
            {
                output += "AffectLeft: " + kvp.Key + ", " + kvp.Value.ToString() + "\n";
            }
        }

        foreach (KeyValuePair<string, float> kvp in affectRight)
        {
            if (kvp.Value != 0)
            {
                output += "AffectRight: " + kvp.Key + ", " + kvp.Value.ToString() + "\n";
            }
        }
        Debug.Log(output);
    }

    /// <summary>
    /// Returns the stat names whose left effect is non-zero, in dictionary enumeration order; an
    /// all-zero map gives an empty list.
    /// </summary>
    public List<string> getLeftNotZero()
    {
        List<string> notZero = new List<string>();
        foreach (KeyValuePair<string, float> kvp in affectLeft)
        {
            if (kvp.Value != 0)
            {
                notZero.Add(kvp.Key);
            }
        }
        return notZero;
    }

    /// <summary>
    /// Mirror of getLeftNotZero for the right-hand effects.
    /// </summary>
    public List<string> getRightNotZero()
    {
        List<string> notZero = new List<string>();
        foreach (KeyValuePair<string, float> kvp in affectRight)
        {
            if (kvp.Value != 0)
            {
                notZero.Add(kvp.Key);
            }
        }
        return notZero;
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
