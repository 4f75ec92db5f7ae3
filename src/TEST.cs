/*
 * Singleton assigned in Awake, holding skill-level values and a boolean; the last Awake wins.
 */
using UnityEngine;

public class TEST : MonoBehaviour
{
    public static TEST instance;

    public int  _knappingLevel, _firecraftLevel, _forestryLevel, _cookingLevel, _craftingLevel, _farmingLevel;
    public bool GamesparksLive;

    private void Awake()
    {
        instance = this;
    }
}
