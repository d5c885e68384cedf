/*
 * Keeps the coin balance as a singleton. The Money setter refreshes the on-screen text on every
 * change. Awake loads the saved value, defaulting to 500, and OnDestroy saves it back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wallet : Singleton<Wallet>
{
    [SerializeField] private Text moneyText;

    private int money;
    public int Money
    {
        get => money;
        set
        {
            moneyText.text = value.ToString();
            money = value;
        }
    }

    /// <summary>
    /// Spends as well as checks: with Money 600, CanBuy(500) leaves 100 and returns true.
    /// </summary>
    public bool CanBuy(int cost)
    {
        if (cost <= Money)
        {
            Money -= cost;
            return true;
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayNotEnoughtMoney();
            return false;
        }

    }

    protected override void Awake()
    {
        base.Awake();
        Money = PlayerPrefs.GetInt("money", 500);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        PlayerPrefs.SetInt("money", this.Money);
    }

    public void ClaimMoney(int value)
    {
        Money += value;
    }

    public void ClaimDouble(int value)
    {
        Money += 2 * value;
    }
}
