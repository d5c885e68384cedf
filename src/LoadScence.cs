/*
 * On start, waits WaitTime seconds and then asks the splash loader to load the Game1Slice scene.
 */
using System.Collections;
using UnityEngine;

public class LoadScence : MonoBehaviour
{
    [SerializeField]
    private float WaitTime;

    [SerializeField]
    private string ScenceName;

    private void Start()
    {
        LoadScence_();
    }

    public void LoadScence_()
    {
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        // WaitForSeconds counts scaled time, so a zero time scale delays the load.
        yield return new WaitForSeconds(WaitTime);

        SplashScence.SplashScenceLoading("Game1Slice");
    }
}
