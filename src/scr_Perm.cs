using LitJson;
using UnityEngine;

/// <summary>
/// The ball game's save: gems, bought skins, the selected skin and the consent, kept as one Data record
/// in JSON under one PlayerPrefs key and read back the first time this class is used.
/// </summary>
public static class scr_Perm
{
    public static int i_gems;
    public static bool accept;

    const string key = "Data";

    static scr_Perm()
    {
        if (!PlayerPrefs.HasKey(key))
            return;

        Data data = JsonMapper.ToObject<Data>(PlayerPrefs.GetString(key));
        i_gems = data.i_money;
        accept = data.accept;
        if (data.skins != null)
            scr_Shop.skins = data.skins;
        scr_Shop.i_selectedSkin = data.i_selectedSkin;
    }

    public static void Save()
    {
        Data data = new Data();
        data.i_money = i_gems;
        data.accept = accept;
        data.skins = scr_Shop.skins;
        data.i_selectedSkin = scr_Shop.i_selectedSkin;
        PlayerPrefs.SetString(key, JsonMapper.ToJson(data));
    }
}
