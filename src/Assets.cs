/*
 * Loads every Skin asset under the Resources folder Food at Awake and keeps a list of the ones
 * currently unlocked. Call UpdateUnlockedFood again after an unlock to rebuild that list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Assets : Singleton<Assets>
{
    public Skin[] FoodArray => foodArray;
    public Skin[] foodArray;

    public List<Skin> UnlockedFood => unlockedFood;
    public List<Skin> unlockedFood;

    protected override void Awake()
    {
        base.Awake();
        foodArray = Resources.LoadAll<Skin>("Food");
        UpdateUnlockedFood();
    }

    public void UpdateUnlockedFood()
    {
        unlockedFood.Clear();
        foreach (Skin curSkin in foodArray)
            if (curSkin.IsUnlocked == true) unlockedFood.Add(curSkin);
    }
}
