// Stand-in for the publisher's ad SDK bridge (an ad service, not rebuilt here). Compiled into the game's
// assembly. Requests only write a line; a rewarded ad counts as watched to the end and runs its callback.
using System;
using UnityEngine;

public enum SDKType
{
    AD,
    NoAD
}

public enum AdType
{
    ShowNativeInterstitialAd
}

public class SDKManager
{
    public static SDKManager Instance { get; } = new SDKManager();

    public SDKType sdkType = SDKType.AD;

    public void RequestAds(AdType adType, int index)
    {
        Debug.Log("SDKManager.RequestAds " + adType + " slot " + index);
    }

    public void OnRewardShow(Action callBack)
    {
        Debug.Log("SDKManager: rewarded ad watched to the end");
        callBack();
    }

    public void QuitByType()
    {
        Application.Quit();
    }
}
