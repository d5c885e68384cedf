/*
 * Acts as a press button: pointer down shrinks it to 0.75 scale, and pointer up restores the scale
 * and fires the methods event, so actions run on release.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class anim_button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    public UnityEvent methods;

    public void OnPointerDown(PointerEventData eventData){
        transform.localScale = Vector3.one * 0.75f;
    }
    
        
    public void OnPointerUp(PointerEventData eventData){
        transform.localScale = Vector3.one;
        methods.Invoke();
    }

    public void ShowInterstitial()
    {
        SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, 2);
    }
}
