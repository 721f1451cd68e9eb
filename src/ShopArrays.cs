/*
 * Holds parallel per-item arrays for four shop categories and restores ownership flags from
 * PlayerPrefs. Within a category, index i in every array describes the same item. LoadPrefs runs
 * from both Awake and Start and reads objects, backgrounds and upgrades, but not player parts.
 */
using System;
using UnityEngine;

[Serializable]
public class ShopArrays : MonoBehaviour
{
    public string[] objectsName;
    public Sprite[] objectsSprite;
    public int[] objectsPrice;
    public bool[] objectsPriceType;
    /// <summary>
    /// LoadPrefs only ever sets entries to true, so a flag already true from the inspector stays
    /// true whatever is saved.
    /// </summary>
    public bool[] objectsOwned; //owned = true
    public int[] objectsType;

    public string[] backgroundsName;
    public Sprite[] backgroundsSprite;
    public Material[] backgroundsTexture;
    public int[] backgroundsPrice;
    public bool[] backgroundsPriceType;
    public bool[] backgroundsOwned;
    
    public string[] upgradesName;
    public Sprite[] upgradesSprite;
    public int[] upgradesPrice;
    public bool[] upgradesPriceType;
    public int[] upgradesType;
    public bool[] upgradesOwned;

    public string[] playerPartsName;
    public Sprite[] playerPartsSprite;
    public Sprite[] playerPartsRightSprite;
    public int[] playerPartsPrice;
    public bool[] playerPartsPriceType;
    public int[] playerPartsType;
    public bool[] playerPartsOwned;
    
    public Vector2[] wingsOffset;

    /// <summary>
    /// Only SetFromShop writes this here, and nothing shown sets it back to false.
    /// </summary>
    public bool fromShop;

    public virtual void Start()
    {
        LoadPrefs(); //Load prefs.
    }

    public virtual void Awake()
    {
        LoadPrefs(); //Load prefs.
    }

    public virtual void LoadPrefs()
    {
        // The key is the category prefix plus the item name, so an object named "Hat" is read from
        // "ObjectHat". Only a stored value of 1 marks it owned. The owned array must be at least
        // as long as the name array, or this indexing throws.
        for (int i = 0; i < objectsName.Length; i++)
            if (PlayerPrefs.HasKey("Object" + objectsName[i]))
            if (PlayerPrefs.GetInt("Object" + objectsName[i]) == 1)
                objectsOwned[i] = true; //Load objects owned for each slot.

        for (int x = 0; x < backgroundsName.Length; x++)
            if (PlayerPrefs.HasKey("Background" + backgroundsName[x]))
            if (PlayerPrefs.GetInt("Background" + backgroundsName[x]) == 1)
                backgroundsOwned[x] = true; //Load backgrounds owned for each slot.

        for (int y = 0; y < upgradesName.Length; y++)
            if (PlayerPrefs.HasKey("Upgrade" + upgradesName[y]))
            if (PlayerPrefs.GetInt("Upgrade" + upgradesName[y]) == 1)
                upgradesOwned[y] = true; //Load upgrades owned for each slot.
    }

    public virtual void Update()
    {
    }

    public virtual void SetFromShop()
    {
        fromShop = true;
    }
}
