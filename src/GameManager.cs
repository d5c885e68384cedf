/*
 * Coordinates a level run: it holds the saved level number and reacts to the end of a run. At that
 * point it requests an interstitial and, after a short delay, tells UIGameplay to show the win or
 * loss screen. It also handles restarts and revives or rewards granted through rewarded ads.
 * Restarting and advancing both reload the active scene, so the static time and vic fields are
 * what carry values across reloads. A win also advances ScoreManager.Level, which ScoreManager
 * saves to PlayerPrefs when it is destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public enum GameState
{
    Intro,
    Gameplay,
    Lose,
    Win
}

public enum LevelType
{
    theWorld
}

public class GameManager : Singleton<GameManager>
{
    public delegate void OnGameStateChangeAction(GameState previous, GameState current);

    public GameState CurrentGameState
    {
        get => currentGameState;
        // Listeners receive the old and new state before the field changes, and assigning the
        // current state again raises nothing.
        private set
        {
            if (currentGameState == value) return;
            OnGameStateChange?.Invoke(currentGameState, value);
            currentGameState = value;
        }
    }

    public int Level
    {
        get { return level; }
        set { level = value; }
    }

    public GameObject loading;

    [SerializeField] private LevelType levelType;
    [SerializeField]
    private Animator loadingScreen;
    [SerializeField]
    private UIGameplay UIGameplay;

    private Player player;
    public static int CurSelectKnife;
    public OnGameStateChangeAction OnGameStateChange;


    private GameState currentGameState;
    private int level;
    public static int time = 1;
    public static bool vic = true;

    protected override void Awake()
    {
        base.Awake();
        // Level defaults to 1 when nothing has been saved under the level key yet.
        level = PlayerPrefs.GetInt("level", 1);
    }

    void Start()
    {
        loadOpen();
        player = FindObjectOfType<Player>();
    }

    public void NextLevel()
    {
        vic = true;
        // ScoreManager.OnDestroy also writes the level key when this reload tears the scene down.
        PlayerPrefs.SetInt("level", level);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }



    public void Restart()
    {
        vic = false;
        // The restart count is a static field, so it survives the scene reload below.
        time++;
        PlayerPrefs.SetInt("level", level);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void GameOver(bool playerWon)
    {
        // The ad is requested at once, and the result screen follows after the coroutine's 1.5
        // second wait.
        SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, 1);
        if (playerWon == true)
        {
            StartCoroutine(Win());
        }
        else
        {
            StartCoroutine(Lost());
        }
    }

    private IEnumerator Lost(float time = 1.5f)
    {
        yield return new WaitForSeconds(time);
        UIGameplay.Lost();
    }

    private IEnumerator Win(float time = 1.5f)
    {
        // The win sound plays immediately, before the delay.
        Singleton<SoundManager>.Instance.PlayWin();
        yield return new WaitForSeconds(time);
        UIGameplay.Win(levelType == LevelType.theWorld ? 80 : 80, Singleton<ScoreManager>.Instance.Score, Singleton<ScoreManager>.Instance.BestScore);
        Singleton<ScoreManager>.Instance.Level++;
    }

 





    public void Revive()
    {
        // ReviveCompleteMethod runs only when the SDK invokes the reward callback, and it is
        // always passed true for completed.
        SDKManager.Instance.OnRewardShow(() => ReviveCompleteMethod(true, "SDKManager"));
    }
    public void WatchAd()
    {
        SDKManager.Instance.OnRewardShow(() => WatchAdCompleteMethod(true, "SDKManager"));
    }
    private void ReviveCompleteMethod(bool completed, string advertiser)
    {
        Debug.Log("Closed rewarded from: " + advertiser + " -> Completed " + completed.ToString());
        if (completed)
        {
            // Moves the object named Trigger one unit back along z before reviving, so an object
            // with that name must exist in the scene.
            GameObject.Find("Trigger").transform.position = new Vector3(GameObject.Find("Trigger").transform.position.x, GameObject.Find("Trigger").transform.position.y, GameObject.Find("Trigger").transform.position.z - 1);
            UIGameplay.Revive();
            player.Revive();
        }
    }
    private void WatchAdCompleteMethod(bool completed, string advertiser)
    {
        Debug.Log("Closed rewarded from: " + advertiser + " -> Completed " + completed.ToString());
        if (completed)
        {
            // Each completed rewarded ad adds 500 to the wallet.
            Singleton<Wallet>.Instance.Money += 500;
        }

    }

    public void LoadScence(string name)
    {
        SplashScence.SplashScenceLoading(name);
    }
    public void loadOpen()
    {
        // The loading object is hidden when the ad data reports is_free equal to 1 and shown
        // otherwise. HttpsMgr and its adData must therefore be ready before Start.
        bool isReview = HttpsMgr.Instance.adData.is_free == 1;
        Debug.LogErrorFormat("{0}{1}", "======>>>>>>", isReview);
        loading.SetActive(!isReview);
    }
}
