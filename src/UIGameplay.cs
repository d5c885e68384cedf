/*
 * Drives the end-of-level UI through an Animator and handles its rewards. Win shows the scores,
 * pays coins and adds 0.2 unlock progress to a random locked skin. At progress 1, a claim button
 * lets a rewarded ad unlock that skin. Another rewarded ad multiplies the win coins by curCombo.
 * Both ad callbacks rely on the state left by the last Win.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIGameplay : MonoBehaviour
{
    [SerializeField] private Animator anim;
    [SerializeField] private Text currentScore;
    [SerializeField] private Text bestScore;
    [SerializeField] private Text dioEarned;

    private int curCoin;

    [HideInInspector]
    public int curCombo;

    public Button ClaimxNCoin;

    public GameObject rewardPanel;
    public Image curKnife;
    public Text curProgressTxt;
    public Image curProgressImg;
    public Button claimReward;
    public ShopManager shopManager;
    private int curRandomIndex;

    private void Start()
    {
        ClaimxNCoin.onClick.AddListener(() => GetxNCoin());
        claimReward.onClick.AddListener(() => ClaimNewKnifeByAd());
    }

    public void Lost()
    {
        anim.SetTrigger("Lost");
    }

    public void Revive()
    {
        anim.SetTrigger("Revive");
    }

    public void Win(int coin, int score, int bestScore)
    {
        currentScore.text = score.ToString();
        this.bestScore.text = "最高分 " + bestScore.ToString();
        this.dioEarned.text = "+" + coin.ToString();
        curCoin = coin;
        // The base coins are paid here, which is why the multiplier callback adds only the extra
        // part.
        Wallet.Instance.ClaimMoney(coin);
        anim.SetTrigger("Win");
        OnWinRewardSet();
    }

    List<ShopItem> lockedItems = new List<ShopItem>();

    public void OnWinRewardSet()
    {
        ClaimxNCoin.GetComponentInChildren<Text>().text = "x" + curCombo;
        lockedItems = new List<ShopItem>();

        foreach (var item in shopManager.shopItems)
            if (!item.Skin.IsUnlocked)
                lockedItems.Add(item);

        if (lockedItems.Count == 0)
        {
            Debug.Log("There are no more locked items in: " + shopManager.name);
            rewardPanel.SetActive(false);
            return;
        }
        else
        {
            rewardPanel.SetActive(true);
        }

        // A new skin may be picked each win, so progress can spread across skins. One skin needs
        // five picks to go from 0 to 1.
        curRandomIndex = Random.Range(0, lockedItems.Count);
        curKnife.sprite = lockedItems[curRandomIndex].Skin.Icon;
        lockedItems[curRandomIndex].Skin.unlockProgress += 0.2f;

        // At full progress the claim button replaces the bar. Otherwise the bar shows the
        // progress; for example, 0.6 fills 60% of the image.
        if (lockedItems[curRandomIndex].Skin.unlockProgress >= 1)
        {
            claimReward.gameObject.SetActive(true);
            curProgressImg.gameObject.SetActive(false);
        }
        else
        {
            claimReward.gameObject.SetActive(false);
            curProgressTxt.gameObject.SetActive(true);
            curProgressImg.gameObject.SetActive(true);
            curProgressTxt.text = (lockedItems[curRandomIndex].Skin.unlockProgress * 100).ToString() + "%";
            curProgressImg.fillAmount = lockedItems[curRandomIndex].Skin.unlockProgress;
        }
    }

    public void ClaimNewKnifeByAd()
    {
        SDKManager.Instance.OnRewardShow(ClaimNewKnifeByAdCallBack);
    }

    public void ClaimNewKnifeByAdCallBack()
    {
        // Unlocks the skin chosen by the last OnWinRewardSet, so it needs a non-empty list from
        // that call.
        lockedItems[curRandomIndex].Skin.IsUnlocked = true;
        lockedItems[curRandomIndex].UpdateItem();
        Assets.Instance.UpdateUnlockedFood();
    }

    public void GetxNCoin()
    {
        // The button is hidden first, so the multiplier can be claimed only once per showing.
        ClaimxNCoin.gameObject.SetActive(false);
        SDKManager.Instance.OnRewardShow(GetxNCoinCallBack);
    }

    public void GetxNCoinCallBack()
    {
        // Win already paid curCoin, so only curCombo minus 1 more is added. With coin 10 and combo
        // 3, Win pays 10, this pays 20, and the text reads +30.
        Wallet.Instance.ClaimMoney(curCoin * (curCombo - 1));
        this.dioEarned.text = "+" + (curCoin * curCombo).ToString();
    }
}
