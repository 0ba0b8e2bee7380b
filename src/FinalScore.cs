/*
 * Scores and prices a project described by a Stats object. Stats holds seven named values, each
 * clamped to [0, 1], which cards shift through cardLeft or cardRight, and Requirement reads them
 * only through get. calculateScore counts how many of three requirement checks the values meet.
 * calculateProfit turns the same values into an integer profit through logistic curves. Both look
 * stats up by string, so every key they ask for must exist in Stats.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Requirement{
    /// <summary>
    /// The audience stat that calculateScore checks; it must be one of the keys Stats defines.
    /// </summary>
    private string effectiveAudience = "Adult";
    /// <summary>
    /// A "low" value means the stat must be at most Stats.low, and "high" means at least
    /// Stats.high; any other value, such as "dc", falls to the default case and is ignored.
    /// </summary>
    private Dictionary <string, string> clientRequirements = new Dictionary<string, string> {
        {"Cost", "low"},
        {"Aesthetics", "dc"},
        {"Safety", "dc"},
        {"Effectiveness", "high"}
    };
    private Dictionary <string, string> professorRequirements = new Dictionary<string, string> {
        {"Cost", "dc"},
        {"Aesthetics", "dc"},
        {"Safety", "high"},
        {"Effectiveness", "dc"}
    };
    
    void Start()
    {

    }

    void Update()
    {
        
    }
    /// <summary>
    /// Returns 0 to 3. With a fresh Stats, Adult is 0, and Effectiveness and Safety are 0.5, below
    /// 0.66, so no check passes and the score is 0.
    /// </summary>
    public int calculateScore(Stats stats){
        int score = 0;
        //Audience Check
        if(stats.get(effectiveAudience) >= stats.high)
            score++;
        //Client Check
        bool condition = true;
        foreach(KeyValuePair<string, string> kvp in clientRequirements){
            switch(kvp.Value){
                case "low":
                    // Bounds are inclusive: a stat exactly equal to low or high still passes.
                    if(stats.get(kvp.Key) > stats.low)
                        condition = false;
                    break;
                case "high":
                    if(stats.get(kvp.Key) < stats.high)
                        condition = false;
                    break;
                default: break;
            }
        }
        if(condition)
            score++;
        //Professor Check
        condition = true;
        foreach(KeyValuePair<string, string> kvp in professorRequirements){
            switch(kvp.Value){
                case "low":
                    if(stats.get(kvp.Key) > stats.low)
                        condition = false;
                    break;
                case "high":
                    if(stats.get(kvp.Key) < stats.high)
                        condition = false;
                    break;
                default: break;
            }
        }
        if(condition)
            score++;

        return score;
    }
    // Calculates the projected profit made
    public int calculateProfit(Stats stats){
        int multiplier = 4;
        float profitMargin = 0.2f;
        Dictionary<string, int> profitSource = new Dictionary<string, int> {
            {"Young" , 1000000},
            {"Adult" , 5000000},
            {"Senior" , 2000000}
        };
        // Cost falls from about 0.998 at 0 to about 0.047 at 1. Aesthetics runs from 0.24 to 1.76
        // and is 1 at 0.5. Safety never drops below 0.15. Effectiveness gives 0.625 at 0.5.
        float rawGroupCost = 1 - 1 / (1 + Mathf.Exp(-1 * (9 * stats.get("Cost") - 6)));
        float rawGroupAes = 2 / (1 + Mathf.Exp(-1 * (4 * stats.get("Aesthetics") - 2)));
        float rawGroupSaf = 0.15f + 0.85f / (1 + Mathf.Exp(-1 * (20 * stats.get("Safety") - 5)));
        float rawGroupEff = 1.25f / (1 + Mathf.Exp(-1 * (4 * stats.get("Effectiveness") - 2)));
        // The powers set how strongly each audience depends on each factor: Young squares cost and
        // aesthetics, Adult squares effectiveness, and Senior squares safety and takes the root of
        // cost.
        float rawYoungMod = 1 * Mathf.Pow(rawGroupCost, 2) * Mathf.Pow(rawGroupAes, 2) * rawGroupSaf * rawGroupEff;
        float rawAdultMod = 1 * rawGroupCost * rawGroupAes * rawGroupSaf * Mathf.Pow(rawGroupEff, 2);
        float rawSeniorMod = 1 * Mathf.Sqrt(rawGroupCost) * rawGroupAes * Mathf.Pow(rawGroupSaf, 2) * rawGroupEff;
        // Audience stats in [0, 1] become multipliers from 0.5 to 1.5.
        float youngModifier = 0.5f + stats.get("Young");
        float adultModifier = 0.5f + stats.get("Adult");
        float seniorModifier = 0.5f + stats.get("Senior");
        float youngProfit = profitMargin * profitSource["Young"] * rawYoungMod * youngModifier;
        float adultProfit = profitMargin * profitSource["Adult"] * rawAdultMod * adultModifier * multiplier;
        float seniorProfit = profitMargin * profitSource["Senior"] * rawSeniorMod * seniorModifier;
        // The total is scaled by Cost plus 0.05, so at Cost 0 only 5% remains. This works against
        // the cost curve, which falls as Cost rises.
        return (int)Mathf.Floor((youngProfit + adultProfit + seniorProfit) * (stats.get("Cost") + 0.05f));
    }
    public Requirement(){
    }
}

public class Stats{
    private float minVal = 0;
    private float maxVal = 1;
    public float high = 0.66f;
    public float low = 0.33f;
    private Dictionary<string, float> stats = new Dictionary<string, float>();
    /// <summary>
    /// Cost and the three audiences start at 0, and the other stats start at the midpoint 0.5. add
    /// and get throw for any key that set has not stored.
    /// </summary>
    public Stats(){
        float mid = (maxVal - minVal) / 2;

        stats.Add("Cost", minVal);
        stats.Add("Aesthetics", mid);
        stats.Add("Safety", mid);
        stats.Add("Effectiveness", mid);

        stats.Add("Young", minVal);
        stats.Add("Adult", minVal);
        stats.Add("Senior", minVal);
    }
    void Start()
    {

    }

    void Update()
    {

    }
    public void set(string stat, float value){
        // Clamps into [minVal, maxVal], so 1.3 stores 1. Indexer assignment also creates a key
        // that is not yet present.
        stats[stat] = Mathf.Max(minVal, Mathf.Min(maxVal, value));
    }
    /// <summary>
    /// Reads the current value first, so an unknown key throws instead of being created.
    /// </summary>
    public void add(string stat, float value){
        set(stat, stats[stat] + value);
    }
    /// <summary>
    /// Applies each delta in the card's affectLeft map through add, so each result is clamped.
    /// </summary>
    public void cardLeft(Card c){
        foreach(KeyValuePair<string, float> kvp in c.affectLeft){
            add(kvp.Key, kvp.Value);
        }
    }
    /// <summary>
    /// Does the same as cardLeft, using the card's affectRight map.
    /// </summary>
    public void cardRight(Card c){
        foreach(KeyValuePair<string, float> kvp in c.affectRight){
            add(kvp.Key, kvp.Value);
        }
    }
    public float get(string stat){
        return stats[stat];
    }
}
