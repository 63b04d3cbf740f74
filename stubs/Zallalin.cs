// Stand-in for the ads and billing SDK. Billing answers unpaid: only a test's own call may set it to
// pay. A rewarded video is ready unless a test's own call says none is loaded, and completes at once.
using UnityEngine;

public class ZallalinComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }

    public virtual void OnUnityVideoAdCompleted()
    {
    }
}

public class ZallalinSDK
{
    static readonly ZallalinSDK instance = new ZallalinSDK();

    /// <summary>
    /// Set by tests only.
    /// </summary>
    public bool paysForTest;
    public bool noVideoForTest;

    public bool interstitialClosed;
    public bool bannerClosed;

    public static ZallalinSDK Instance()
    {
        return instance;
    }

    public void BillItem(ZallalinComponent component, string key)
    {
        if (!paysForTest)
        {
            Debug.Log("[billing] " + key + " not paid");
            return;
        }
        component.BuySucceeded();
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        interstitialClosed = true;
    }

    public void CloseAdMobeBannerAllTheTime()
    {
        bannerClosed = true;
    }

    public bool IsRewardUnityVideoAdReady()
    {
        return !noVideoForTest;
    }

    public void WatchRewardUnityVideoAd(ZallalinComponent component)
    {
        if (IsRewardUnityVideoAdReady())
        {
            component.OnUnityVideoAdCompleted();
        }
    }
}
