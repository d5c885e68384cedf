/*
 * One tile in a shop grid. Instantiate binds the tile to a skin and its owning ShopManager, then
 * refreshes it: it shows the locker or the display by unlock state and replaces the icon only when
 * the skin has one. Select hands the skin and this tile's transform to the manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    [SerializeField] GameObject display;
    [SerializeField] GameObject locker;
    [SerializeField] Image iconImage;

    private Skin skin;
    public Skin Skin => skin;
    private ShopManager myManager;

    public void Select()
    {
        myManager.SelectSkin(skin, transform);
    }

    public void Instantiate(Skin skin, ShopManager myManager)
    {
        this.myManager = myManager;
        this.skin = skin;
        UpdateItem();
    }

    public void UpdateItem()
    {
        locker.SetActive(!skin.IsUnlocked);
        display.SetActive(skin.IsUnlocked);      

        if (skin.Icon != null) iconImage.sprite = skin.Icon;
    }
}
