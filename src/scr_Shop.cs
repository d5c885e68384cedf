/*
 * Runs a skin shop: for each skin prefab it builds a preview model and a buy-or-select button
 * under the shop panel, plus a copy attached to the player, and shows only the one at the current
 * page. Owned skins and the equipped skin live in static fields, and gems come from scr_Perm.
 * ChangeSkinSelection pages through the previews in a loop, ChangeValues restyles the visible
 * button, and BuyOrSelect either equips an owned skin and closes the shop or spends cost gems to
 * buy it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class scr_Shop : MonoBehaviour
{
    public GameObject[] pref_skins;
    public GameObject pref_shopButton;
    public Transform tr_parent;
    public GameObject obj_shopCam;
    public GameObject obj_otherCanvas;
    GameObject[] shopSkins;
    GameObject[] shopButton;
    GameObject[] skinsImPlayer;

    [Space(16)]
    public Transform tr_player;

    /// <summary>
    /// Index of the skin being previewed, which can differ from the equipped one until the player
    /// selects.
    /// </summary>
    int i_selectedPage;

    public Text txt_name;

    public Sprite spr_select;
    public Sprite spr_buy;

    /// <summary>
    /// Indices of owned skins; being static, it holds across shop instances and scene loads.
    /// </summary>
    public static List<int> skins = new List<int>();
    /// <summary>
    /// Index of the skin shown on the player; BuildShop indexes arrays with it, so it must be below
    /// the number of prefabs.
    /// </summary>
    public static int i_selectedSkin = 0;

    void Start()
    {
        // Skin 0 is added once if absent, so it is always owned and never duplicated.
        bool create0 = false;
        foreach (int item in skins)
        {
            if (item == 0)
            {
                create0 = true;
                break;
            }
        }
        if (!create0)
        {
            skins.Add(0);
        }
        BuildShop();
        // Building happens while active; the shop's parent panel is then hidden until opened.
        transform.parent.gameObject.SetActive(false);
    }
    void BuildShop()
    {
        shopSkins = new GameObject[pref_skins.Length];
        skinsImPlayer = new GameObject[pref_skins.Length];
        shopButton = new GameObject[pref_skins.Length];
        for (int i = 0; i < pref_skins.Length; i++)
        {
            shopSkins[i] = Instantiate(pref_skins[i]);
            shopSkins[i].transform.localEulerAngles = new Vector3(45, 180, 0);
            // Scale 40 on x and z and 40×2/3, about 26.7, on y flattens the preview's height.
            shopSkins[i].transform.localScale = new Vector3(40, 40 * 2.0f / 3.0f, 40);
            shopSkins[i].transform.localPosition = new Vector3(0, 0, -40);
            // With worldPositionStays false, the position, rotation and scale set above are kept
            // as values relative to tr_parent.
            shopSkins[i].transform.SetParent(tr_parent, false);
            shopSkins[i].SetActive(false);

            shopButton[i] = Instantiate(pref_shopButton);
            shopButton[i].transform.SetParent(tr_parent, false);
            shopButton[i].transform.localPosition = new Vector3(0, -240, 0);
            shopButton[i].SetActive(false);
            Button button = shopButton[i].GetComponent<Button>();
            // Copies the loop index so each listener captures its own skin index instead of the
            // shared loop variable.
            int t = i;
            button.onClick.AddListener(() => { BuyOrSelect(t, button.gameObject); });

            skinsImPlayer[i] = Instantiate(pref_skins[i]);
            skinsImPlayer[i].transform.SetParent(tr_player, false);
            skinsImPlayer[i].transform.localPosition = new Vector3(0, 0, 0);
            skinsImPlayer[i].transform.localEulerAngles = new Vector3(0, -180, 0);
            skinsImPlayer[i].transform.localScale = new Vector3(1, 1, 1);
            skinsImPlayer[i].SetActive(false);
        }
        // Guards against an empty prefab list before showing the equipped skin's preview, button
        // and player model.
        if (shopSkins.Length != 0)
        {
            shopSkins[i_selectedSkin].SetActive(true);
            shopButton[i_selectedSkin].SetActive(true);
            skinsImPlayer[i_selectedSkin].SetActive(true);
        }
        i_selectedPage = i_selectedSkin;
        ChangeValues();
    }
    /// <summary>
    /// Linear search of the owned list; returns false for any index never added.
    /// </summary>
    bool Bought(int i)
    {
        foreach (int item in skins)
        {
            if (item == i)
                return true;
        }
        return false;
    }
    public void BuyOrSelect(int i, GameObject button)
    {
        // Equipping an owned skin swaps the player's model and closes the shop, restoring the
        // other canvas and turning off the shop camera.
        if (Bought(i))
        {
            skinsImPlayer[i_selectedSkin].SetActive(false);
            i_selectedSkin = i;
            skinsImPlayer[i_selectedSkin].SetActive(true);
            tr_parent.parent.gameObject.SetActive(false);
            obj_otherCanvas.SetActive(true);
            obj_shopCam.SetActive(false);
        }
        else
        {
			// Buying equips the skin at once and keeps the shop open; with 800 gems and a cost of
			// 750, 50 remain.
			if (scr_Perm.i_gems >= cost)
            {
                scr_Sounds.aud.PlayOneShot(scr_Sounds.ac_unlock);
                skins.Add(i);
                scr_Perm.i_gems -= cost;
                skinsImPlayer[i_selectedSkin].SetActive(false);
                i_selectedSkin = i;
                skinsImPlayer[i_selectedSkin].SetActive(true);
                scr_Game.ChangeCoins();
            }
            else
            {
				// Otherwise a TIP object found in the scene shows a message and nothing is spent.
				FindObjectOfType<TIP>().ShowMessage("钻石不足");
            }
            // Refreshes the button so a just-bought skin shows the select label.
            ChangeValues();
        }
        // Saving runs after either branch, including a failed purchase.
        scr_Perm.Save();
    }

    public void ChangeSkinSelection(bool right)
    {
        scr_Sounds.aud.PlayOneShot(scr_Sounds.ac_but);
        if (right)
        {
            shopButton[i_selectedPage].SetActive(false);
            shopSkins[i_selectedPage].SetActive(false);
            // Wraps past the last page to 0, e.g. with 5 skins page 4 goes to 0; the left branch
            // wraps 0 to 4.
            i_selectedPage = i_selectedPage >= shopSkins.Length - 1 ? 0 : i_selectedPage + 1;
            // Runs after the index changes so it restyles the newly shown page's button.
            ChangeValues();
            shopButton[i_selectedPage].SetActive(true);
            shopSkins[i_selectedPage].SetActive(true);
        }
        else
        {
            shopButton[i_selectedPage].SetActive(false);
            shopSkins[i_selectedPage].SetActive(false);
            i_selectedPage = i_selectedPage > 0 ? i_selectedPage - 1 : shopSkins.Length - 1;
            ChangeValues();
            shopButton[i_selectedPage].SetActive(true);
            shopSkins[i_selectedPage].SetActive(true);
        }
    }
    void ChangeValues()
    {
        if (Bought(i_selectedPage))
        {
            // Owned: the label shows select text centred, the second child is hidden and the
            // select sprite is used.
            shopButton[i_selectedPage].transform.GetChild(0).GetComponent<Text>().text = "选择";
            shopButton[i_selectedPage].transform.GetChild(1).gameObject.SetActive(false);
            shopButton[i_selectedPage].transform.GetChild(0).localPosition = new Vector3(0, shopButton[i_selectedPage].transform.GetChild(0).localPosition.y, 0);
            shopButton[i_selectedPage].transform.GetChild(0).GetComponent<Text>().color = Color.white;
            shopButton[i_selectedPage].GetComponent<Image>().sprite = spr_select;
        }
        else
        {
            // Not owned: the label shows the cost, shifted right by 16 beside the second child;
            // hue 0 at full saturation gives red text when gems are short.
            shopButton[i_selectedPage].transform.GetChild(0).GetComponent<Text>().text = cost.ToString();
            shopButton[i_selectedPage].GetComponent<Image>().sprite = spr_buy;
            if(scr_Perm.i_gems >= cost)
            {
                shopButton[i_selectedPage].transform.GetChild(0).GetComponent<Text>().color = Color.white;
                shopButton[i_selectedPage].transform.GetChild(0).localPosition = new Vector3(16, shopButton[i_selectedPage].transform.GetChild(0).localPosition.y, 0);
                shopButton[i_selectedPage].transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                shopButton[i_selectedPage].transform.GetChild(0).GetComponent<Text>().color = Color.HSVToRGB(0, 1, 1);
                shopButton[i_selectedPage].transform.GetChild(0).localPosition = new Vector3(16, shopButton[i_selectedPage].transform.GetChild(0).localPosition.y, 0);
                shopButton[i_selectedPage].transform.GetChild(1).gameObject.SetActive(true);
            }
        }

        // Both the name label and its first child show the name from the preview's str_name
        // component, which each skin prefab needs.
        txt_name.text = shopSkins[i_selectedPage].GetComponent<str_name>().skinName;
        txt_name.transform.GetChild(0).GetComponent<Text>().text = shopSkins[i_selectedPage].GetComponent<str_name>().skinName;
    }
    public void OnEnable()
    {
        // The first OnEnable runs before Start has built the arrays, so it only sets the flag;
        // later openings reset every preview to the equipped skin.
        if (!first)
        {
            first = true;
            return;
        }
        for (int i = 0; i < shopSkins.Length; i++)
        {
            if (i_selectedSkin == i)
            {
                shopSkins[i].SetActive(true);
                shopButton[i].SetActive(true);
            }
            else
            {
                shopSkins[i].SetActive(false);
                shopButton[i].SetActive(false);
            }
        }
        i_selectedPage = i_selectedSkin;
        ChangeValues();
    }
    bool first;

    /// <summary>
    /// Price in gems of every unowned skin.
    /// </summary>
    int cost = 750;
}
