/*
 * Sends haptic requests to native Android code. Awake creates the Java handles only for the AD SDK
 * type. Update copies the Haptic setting into a static flag. The static VibrateByTime returns
 * early when haptics are off, the time exceeds 5000, or the SDK type has no handles. Otherwise it
 * calls the native Vibrate with the current activity.
 */
using UnityEngine;

public class Vibrate : MonoBehaviour
{
    [SerializeField] private Settings settings;

    private static AndroidJavaClass ac;
    private static AndroidJavaObject ao;
    private static AndroidJavaObject vibrateJar;

    public static bool vibrate;

    private void Awake()
    {
        if (SDKManager.Instance.sdkType != SDKType.AD)
        {
            return;
        }

        ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ao = ac.GetStatic<AndroidJavaObject>("currentActivity");
        vibrateJar = new AndroidJavaObject("com.tendcloud.utils.PldTools");
    }

    private void Update()
    {
        vibrate = settings.Haptic;
    }

    public static void VibrateByTime(long time)
    {
        if (!vibrate)
        {
            return;
        }

        print("VibrateByTime");
        if (time > 5000)
        {
            Debug.LogError("Time is too long to Vibrate");
            return;
        }

        if (SDKManager.Instance.sdkType != SDKType.AD)
        {
            return;
        }

        vibrateJar.CallStatic("Vibrate", ao, time);
    }
}
