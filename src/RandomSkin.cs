/*
 * Unlocks one random still-locked skin of the linked shop, either for 500 coins or through a
 * rewarded ad. Both paths gather locked items from shopItems and pick one uniformly. They then
 * mark it unlocked, refresh its shop item, and have Assets rebuild its unlocked food list.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomSkin : MonoBehaviour
{
    [SerializeField] private ShopManager shopManager;

    public void GetRandomSkin()
    {
        List<ShopItem> _lockedItems = new List<ShopItem>();

        foreach (var item in shopManager.shopItems)
            if (!item.Skin.IsUnlocked)
                _lockedItems.Add(item);


        // With nothing left locked, it returns before any coins are taken.
        if (_lockedItems.Count == 0)
        {
            Debug.Log("There are no more locked items in: " + shopManager.name);
            return;
        }

        var _randomIndex = Random.Range(0, _lockedItems.Count);

        // CanBuy deducts the 500 itself when affordable. Otherwise Wallet plays its
        // not-enough-money sound and a tip message appears here.
        if (Wallet.Instance.CanBuy(500))
        {
            _lockedItems[_randomIndex].Skin.IsUnlocked = true;
            _lockedItems[_randomIndex].UpdateItem();
        }
        else
        {
            Debug.Log("Not enough money  (" + Wallet.Instance.Money + " out of " + 500 + ") to buy '" + _lockedItems[_randomIndex].Skin.name + "' from '" + shopManager.name + "'");
            FindObjectOfType<TIP>().ShowMessage("金币不足");
        }

        // Runs whether or not the purchase succeeded.
        Assets.Instance.UpdateUnlockedFood();
    }

    public void GetRandomSkinByAd()
    {
        // The unlock happens only when the SDK invokes the callback.
        SDKManager.Instance.OnRewardShow(GetRandomSkinByAdCallBack);
    }

    public void GetRandomSkinByAdCallBack()
    {
        List<ShopItem> _lockedItems = new List<ShopItem>();

        foreach (var item in shopManager.shopItems)
            if (!item.Skin.IsUnlocked)
                _lockedItems.Add(item);


        if (_lockedItems.Count == 0)
        {
            Debug.Log("There are no more locked items in: " + shopManager.name);
            return;
        }

        var _randomIndex = Random.Range(0, _lockedItems.Count);

        _lockedItems[_randomIndex].Skin.IsUnlocked = true;
        _lockedItems[_randomIndex].UpdateItem();

        Assets.Instance.UpdateUnlockedFood();
    }
}
