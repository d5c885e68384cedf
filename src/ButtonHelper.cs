/*
 * Adds a click sound to the Button on the same object, and ShowInterstitial requests an ad. The
 * listener is attached on every enable and removed on disable, so toggling the object never stacks
 * duplicate sounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonHelper : MonoBehaviour
{
    private Button _button;

    private void OnEnable()
    {
        if (_button == null)
        {
            _button = GetComponent<Button>();
        }

        _button.onClick.AddListener(PlaySound);

    }

    private void OnDisable()
    {
        _button.onClick.RemoveListener(PlaySound);
    }


    private void PlaySound()
    {
        Singleton<SoundManager>.Instance.PlayButton();
    }

    public void ShowInterstitial()
    {
        SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, 2);
    }
}
