/*
 * Finds a body-part Sprite by exact name among serialized sprite arrays, using the three-letter
 * value from GetFirst to choose which array to search. Each listed prefix maps to one array; "Leg"
 * and "Mel" both map to meleeLegs. Any other prefix starting with "R" searches Rs, and everything
 * else searches other. Only the chosen array is scanned, so a sprite stored in a different array
 * than its prefix selects is not found. A miss logs the name and returns null.
 */
using UnityEngine;

public class ZombieSkinHolderLoader : MonoBehaviour
{
    [SerializeField] private Sprite[] whiteSleeve;
    [SerializeField] private Sprite[] torso;
    [SerializeField] private Sprite[] Rs;
    [SerializeField] private Sprite[] purps;
    [SerializeField] private Sprite[] meleeLegs;
    [SerializeField] private Sprite[] heads;
    [SerializeField] private Sprite[] hair;
    [SerializeField] private Sprite[] frontHand;
    [SerializeField] private Sprite[] Forearm;
    [SerializeField] private Sprite[] def;
    [SerializeField] private Sprite[] crawl;
    [SerializeField] private Sprite[] blu;
    [SerializeField] private Sprite[] black;
    [SerializeField] private Sprite[] back;
    [SerializeField] private Sprite[] other;

    private int counter = 0;

    private void Start()
    {
      
    }

    /// <summary>
    /// String switch cases compare case-sensitively, so a prefix like "hea" does not reach heads
    /// and ends up in other.
    /// </summary>
    public Sprite GetBodyPartByName(string whichOne)
    {
        // The prefix only picks the array; every comparison below uses the full name.
        string what = whichOne.GetFirst(3);

        switch (what)
        {
            case "Whi":
                for(int i = 0; i < whiteSleeve.Length; i++)
                {
                    // Linear scan returning the first element whose name equals the whole
                    // requested name; later duplicates are never returned.
                    if(whiteSleeve[i].name == whichOne)
                    {
                        
                        return whiteSleeve[i];
                    }
                }
                break;
            case "Tor":
                for (int i = 0; i < torso.Length; i++)
                {
                    if (torso[i].name == whichOne)
                    {
                        
                        return torso[i];
                    }
                }
                break;
            case "Pur":
                for (int i = 0; i < purps.Length; i++)
                {
                    if (purps[i].name == whichOne)
                    {
                        
                        return purps[i];
                    }
                }
                break;
            // Both prefixes share the meleeLegs array.
            case "Leg":
            case "Mel":
                for (int i = 0; i < meleeLegs.Length; i++)
                {
                    if (meleeLegs[i].name == whichOne)
                    {
                        
                        return meleeLegs[i];
                    }
                }
                break;
            case "Hea":
                for (int i = 0; i < heads.Length; i++)
                {
                    if (heads[i].name == whichOne)
                    {
                        
                        return heads[i];
                    }
                }
                break;
            case "Hai":
                for (int i = 0; i < hair.Length; i++)
                {
                    if (hair[i].name == whichOne)
                    {
                        
                        return hair[i];
                    }
                }
                break;
            case "Fro":
                for (int i = 0; i < frontHand.Length; i++)
                {
                    if (frontHand[i].name == whichOne)
                    {
                       
                        return frontHand[i];
                    }
                }
                break;
            case "For":
                for (int i = 0; i < Forearm.Length; i++)
                {
                    if (Forearm[i].name == whichOne)
                    {
                        
                        return Forearm[i];
                    }
                }
                break;
            case "Def":
                for (int i = 0; i < def.Length; i++)
                {
                    if (def[i].name == whichOne)
                    {
                        
                        return def[i];
                    }
                }
                break;
            case "Cra":
                for (int i = 0; i < crawl.Length; i++)
                {
                    if (crawl[i].name == whichOne)
                    {
                        
                        return crawl[i];
                    }
                }
                break;
            case "Blu":
                for (int i = 0; i < blu.Length; i++)
                {
                    if (blu[i].name == whichOne)
                    {
                        
                        return blu[i];
                    }
                }
                break;
            case "Bla":
                for (int i = 0; i < black.Length; i++)
                {
                    if (black[i].name == whichOne)
                    {
                        
                        return black[i];
                    }
                }
                break;
            case "Bac":
                for (int i = 0; i < back.Length; i++)
                {
                    if (back[i].name == whichOne)
                    {
                       
                        return back[i];
                    }
                }
                break;
            default:
                // Catches prefixes not listed above that start with uppercase R, such as "Rig";
                // other unlisted prefixes, including lowercase ones, go to other.
                if(what.StartsWith("R"))
                {
                    for (int i = 0; i < Rs.Length; i++)
                    {
                        if (Rs[i].name == whichOne)
                        {
                            
                            return Rs[i];
                        }
                    }
                }else
                {
                    for (int i = 0; i < other.Length; i++)
                    {
                        if (other[i].name == whichOne)
                        {

                            return other[i];
                        }
                    }
                }
                break;
        }

        // Reached when the chosen array has no exact match; callers get null and must handle it.
        Debug.Log("No sprite of that name found. Name: " + whichOne);
        return null;
    }
}
