/*
 * After the base selection, replaces the children of playerKnifePos with an instance of the
 * selected skin's prefab, matching the knife shop.
 */
using UnityEngine;

public class SpecialShopManager : ShopManager
{
    [SerializeField] private Transform playerKnifePos;
    GameObject currentKnife;

    private void OnEnable()
    {
    }

    public override void SelectSkin(Skin skin, Transform itemTransform)
    {
        base.SelectSkin(skin, itemTransform);
        if (playerKnifePos.childCount != 0)
            for (int i = 0; i < playerKnifePos.childCount; i++)
                Destroy(playerKnifePos.GetChild(i).gameObject);
        currentKnife = Instantiate(skin.Prefab, playerKnifePos);
    }
}
