using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ball game's manager; this project holds only what the other scripts call. Inspector values are
/// copied into statics in Awake, so they are there before any Start (scr_Shop's among them).
/// </summary>
public class scr_Game : MonoBehaviour
{
    public int CoinReward_;
    public Text txt_gems_;

    public static int CoinReward;
    public static Text txt_gems;

    void Awake()
    {
        CoinReward = CoinReward_;
        txt_gems = txt_gems_;
        ChangeCoins();
    }

    /// <summary>
    /// Shows the current gem count on the gem counter.
    /// </summary>
    public static void ChangeCoins()
    {
        txt_gems.text = scr_Perm.i_gems.ToString();
    }
}
