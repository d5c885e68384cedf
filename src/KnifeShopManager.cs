/*
 * After the base selection, replaces whatever sits under playerKnifePos with a fresh instance of
 * the chosen skin's prefab.
 */
using UnityEngine;

public class KnifeShopManager : ShopManager
{
    [SerializeField] private Transform playerKnifePos;
    GameObject currentKnife;

    public void Start()
    {
        base.Start();
    }

    public override void SelectSkin(Skin skin, Transform itemTransform)
    {
        base.SelectSkin(skin, itemTransform);
        // Destroy is deferred to the end of the frame, so childCount stays fixed while the loop
        // runs.
        if (playerKnifePos.childCount != 0)
            for (int i = 0; i < playerKnifePos.childCount; i++)
                Destroy(playerKnifePos.GetChild(i).gameObject);
        currentKnife = Instantiate(skin.Prefab, playerKnifePos);
    }
}
