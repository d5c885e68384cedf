/*
 * Drives the main menu: each assigned button loads a game scene through the splash loader, and
 * Awake wipes saved preferences once.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainScenceManager : MonoBehaviour
{
    [SerializeField]
    private Button game_1;
    [SerializeField]
    private Button game_2;

    private void Start()
    {
        if (game_1 != null)
            game_1.onClick.AddListener(() =>
            {
                SplashScence.SplashScenceLoading("Game2BallMain");
            });

        if (game_2 != null)
            game_2.onClick.AddListener(() =>
            {
                SplashScence.SplashScenceLoading("Game1Slice");
            });
    }

    private void Awake()
    {
        if (!PlayerPrefs.HasKey("DelAllData")) PlayerPrefs.SetInt("DelAllData", 0);

        // DelAllData is set to 1 after the wipe, so DeleteAll runs only while the flag is 0, such
        // as on first launch.
        if (PlayerPrefs.GetInt("DelAllData", 0) == 0)
        {
            PlayerPrefs.DeleteAll();

            PlayerPrefs.SetInt("DelAllData", 1);
        }
    }
}
