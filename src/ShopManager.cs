/*
 * Builds a shop from the Skin assets at the Resources path itemsAdrese, creating one ShopItem per
 * skin in load order, so shopItems[i] pairs with skins[i]. The selected skin's name is saved in
 * PlayerPrefs under shopName, with Knife 1 as the default. The selector object is then parented to
 * the matching tile.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopManager : MonoBehaviour
{

    [HideInInspector]
    public List<ShopItem> shopItems = new List<ShopItem>();


    [SerializeField] protected string shopName;
    [SerializeField] string itemsAdrese;
    [SerializeField] protected GameObject shopItemPrefab;
    [Tooltip("The selection indicator. It switches betweeen selected items.")]
    [SerializeField] Transform selector;
    [Tooltip("The parent of Shop Items.")]
    [SerializeField] protected Transform itemHolder;

    protected Skin[] skins;
    private ShopItem shopItem;


    public void Start()
    {
        skins = Resources.LoadAll<Skin>(itemsAdrese);
        CreateShop();
    }
    public void UpdateCurSelector()
    {
        for (int i = 0; i < shopItems.Count; i++)
        {
            // A matching name selects that tile and stops the loop. Each non-matching entry hides
            // the selector, so it stays hidden when no tile matches.
            if (PlayerPrefs.GetString(shopName, "Knife 1") == skins[i].name)
            {
                SelectSkin(skins[i], shopItems[i].transform);
                return;
            }
            else
            {
                if (selector) selector.gameObject.SetActive(false);
            }
        }
    }

    void CreateShop()
    {
        for (int i = 0; i < skins.Length; i++)
        {
            shopItem = Instantiate(shopItemPrefab, itemHolder).GetComponent<ShopItem>();
            shopItem.Instantiate(skins[i], this);
            shopItems.Add(shopItem);
        }
        for (int i = 0; i < shopItems.Count; i++)
        {
            if (PlayerPrefs.GetString(shopName, "Knife 1") == skins[i].name)
            {
                SelectSkin(skins[i], shopItems[i].transform);
                return;
            }
            else
            {
                if (selector) selector.gameObject.SetActive(false);
            }
        }
    }

    public virtual void SelectSkin(Skin skin, Transform itemTransform)
    {
        if (selector)
        {
            selector.gameObject.SetActive(true);
            selector.transform.position = itemTransform.position;
            // Parenting keeps the selector on its tile if the tile moves.
            selector.parent = itemTransform;
        }
        PlayerPrefs.SetString(shopName, skin.name);
    }
}
