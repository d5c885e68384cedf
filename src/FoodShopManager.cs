/*
 * Food shop that reuses ShopManager, whose base SelectSkin still handles calls made through
 * ShopManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodShopManager : ShopManager
{

    private void SelectSkin(Skin skin, Transform itemTransform)
    {
    }
}
