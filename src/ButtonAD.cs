/*
 * Shows a rewarded ad for a button click and, when the SDK manager invokes the callback, grants
 * the reward chosen by the click's type. The int given to OnClick is cast to ClickType and kept in
 * a static field until CallBack reads it, after which it is reset to Null. Only T3 and T4 grant
 * anything.
 */
using UnityEngine;

public class ButtonAD : MonoBehaviour
{
    public static ClickType m_Type;

    public void OnClick(int value)
    {
        m_Type = (ClickType)value;

        SDKManager.Instance.OnRewardShow(CallBack);
    }

    public void CallBack()
    {
        switch (m_Type)
        {
            case ClickType.T3:
                // Doubles the level's coin reward as gems, e.g. a reward of 50 adds 100, then
                // hides the ad-gems button.
                scr_Perm.i_gems += scr_Game.CoinReward * 2;
                scr_Perm.Save();
                GameObject.Find("Canvas/Win/ad_gems").SetActive(false);
                break;
            case ClickType.T4:
                scr_Perm.i_gems += 200;
                scr_Perm.Save();
                break;
            case ClickType.Null:
                break;
            case ClickType.T1:
                break;
            case ClickType.T2:
                break;
            case ClickType.T5:
                break;
            case ClickType.T6:
                break;
            case ClickType.T7:
                break;
            case ClickType.T8:
                break;
            case ClickType.T9:
                break;
            default:
                break;
        }

        m_Type = ClickType.Null;
    }
}

public enum ClickType
{
    Null,
    T1,
    T2,
    T3,
    T4,
    T5,
    T6,
    T7,
    T8,
    T9
}
