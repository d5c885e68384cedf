/*
 * Requests a native interstitial ad with a configured index at one chosen point in the component's
 * lifecycle. Each Unity callback checks m_type and fires only when it matches.
 */
using UnityEngine;

public class LifeShowAD : MonoBehaviour
{
    [SerializeField]
    public LifeType m_type;
    [SerializeField]
    public float m_ADTime;
    [SerializeField]
    public int m_ADIndex;

    private float CountTime;

    private void Awake()
    {
        CountTime = m_ADTime;

        if (m_type == LifeType.AWAKE)
            SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, m_ADIndex);
    }

    private void OnEnable()
    {
        if (m_type == LifeType.ONENABLE)
            SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, m_ADIndex);
    }

    private void Start()
    {
        if (m_type == LifeType.START)
            SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, m_ADIndex);
    }

    private void Update()
    {
        if (m_type == LifeType.UPDATE)
        {
            CountTime -= Time.deltaTime;

            // With m_ADTime of 30, the request fires after about 30 seconds of frames and the
            // timer refills to 30; a time of zero or less fires every frame.
            if (CountTime <= 0)
            {
                SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, m_ADIndex);

                CountTime = m_ADTime;
            }
        }
    }

    private void OnDisable()
    {
        if (m_type == LifeType.ONDISABLE)
            SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, m_ADIndex);
    }

    private void OnDestroy()
    {
        if (m_type == LifeType.ONDESTROY)
            SDKManager.Instance.RequestAds(AdType.ShowNativeInterstitialAd, m_ADIndex);
    }
}

public enum LifeType
{
    AWAKE,
    ONENABLE,
    START,
    UPDATE,
    ONDISABLE,
    ONDESTROY
}
