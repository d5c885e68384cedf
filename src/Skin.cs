/*
 * Base asset for shop items, holding an icon, a prefab and unlock state. Unlock state and progress
 * are kept in PlayerPrefs under keys built from the asset's name, so two skins with the same name
 * share them. isPreunlocked takes precedence over the saved flag.
 */
using UnityEngine;

public abstract class Skin : ScriptableObject
{
    [SerializeField] private Sprite icon;
    [SerializeField] private bool isPreunlocked;
    [SerializeField] private GameObject skinPrefab;

    public GameObject Prefab => skinPrefab;
    public Sprite Icon => icon;
    public bool IsUnlocked
    {
        get
        {
            if (isPreunlocked == true) return true;
            return PlayerPrefs.GetInt(name + "IsUnlocked", 0) == 1;
        }
        set
        {
            // Any assigned value stores 1, so assignment can only mark a skin unlocked.
            PlayerPrefs.SetInt(name + "IsUnlocked", 1);
        }
    }

    public float unlockProgress
    {
        get
        {
            return PlayerPrefs.GetFloat(name + "unlockProgress", 0);
        }
        set
        {
            PlayerPrefs.SetFloat(name + "unlockProgress", value);
        }
    }
}
