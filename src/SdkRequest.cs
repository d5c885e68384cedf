/// <summary>
/// Names the SDK init kinds as string constants and holds the type, param and message of a
/// callback.
/// </summary>
public class InitType
{
    public static readonly string initRewardVideo = "initRewardVideo";
    public static readonly string initNativeInterstitialAd = "initNativeInterstitialAd";
    public static readonly string initBanner = "initBanner";
}

public class callBackInfo
{
    public string type;
    public string param;
    public string msg;
}
