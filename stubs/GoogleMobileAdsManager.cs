// Stand-in for the ads service (GoogleMobileAdsManager): prints what it is asked to show. A rewarded
// video is watched to its end, then its reward is handed on as GameManager's flags tell: a revive or
// a level skip.
using UnityEngine;

public class GoogleMobileAdsManager
{
    public static readonly GoogleMobileAdsManager Instance = new GoogleMobileAdsManager();

    public void CheckInternetAndRequestForBannersIfNotRequestedBefore() => Debug.Log("ads: banners requested");
    public void ShowSmallAdmobBanner() => Debug.Log("ads: small banner shown");
    public void HideSmallAdmobBanner2() => Debug.Log("ads: small banner 2 hidden");
    public void ShowLargeAdmobBanner() => Debug.Log("ads: large banner shown");
    public void HideLargeAdmobBanner() => Debug.Log("ads: large banner hidden");
    public void AdmobUnity() => Debug.Log("ads: interstitial shown");

    public void ShowUnityRewardedVideoAd()
    {
        Debug.Log("ads: rewarded video watched to its end");
        if (GameManager.skipCount == 1)
            GameManager.Instance.ResetPlayer();
        else if (GameManager.ReviveCount == 1)
            GameManager.Instance.Skip_level();
    }
}
