// Stand-in for the AdMob ads wrapper GoogleAdmobAds: keeps banner/interstitial state and logs; shows
// no ads (see README).
using UnityEngine;

public class GoogleAdmobAds
{
    private enum AdState
    {
        None,
        Created,
        Loaded,
        Shown,
        Hidden,
        Destroyed
    }

    private static GoogleAdmobAds s_Instance;

    private AdState BannerState { get; set; }
    private AdState InterstitialState { get; set; }

    public static GoogleAdmobAds getInstance()
    {
        if (s_Instance == null)
        {
            s_Instance = new GoogleAdmobAds();
        }
        return s_Instance;
    }

    private static bool HasView(AdState state)
    {
        return state != AdState.None && state != AdState.Destroyed;
    }

    private static void Log(string method, string text)
    {
        Debug.Log("GoogleAdmobAds : " + method + " : " + text);
    }

    private static void Refuse(string method, string text)
    {
        Debug.LogWarning("GoogleAdmobAds : " + method + " : refused, " + text);
    }

    public void CreateBannerView(string adUnitId)
    {
        BannerState = AdState.Created;
        Log("CreateBannerView", "banner created for unit " + adUnitId);
    }

    // A request on a banner already loaded (shown or hidden) loads a new ad into it and keeps
    // its visibility.
    public void RequestBanner()
    {
        if (!HasView(BannerState))
        {
            Refuse("RequestBanner", "no banner created");
            return;
        }
        if (BannerState == AdState.Created)
        {
            BannerState = AdState.Loaded;
        }
        Log("RequestBanner", "banner loaded (" + BannerState + ")");
    }

    public void showBannerAds()
    {
        if (!HasView(BannerState) || BannerState == AdState.Created)
        {
            Refuse("showBannerAds", "no banner loaded");
            return;
        }
        BannerState = AdState.Shown;
        Log("showBannerAds", "banner shown (no ad is drawn)");
    }

    public void HideBanner()
    {
        if (!HasView(BannerState) || BannerState == AdState.Created)
        {
            Refuse("HideBanner", "no banner loaded");
            return;
        }
        BannerState = AdState.Hidden;
        Log("HideBanner", "banner hidden");
    }

    public void DestroyBanner()
    {
        if (!HasView(BannerState))
        {
            Refuse("DestroyBanner", "no banner created");
            return;
        }
        BannerState = AdState.Destroyed;
        Log("DestroyBanner", "banner destroyed");
    }

    public void CreateInterstitial(string adUnitId)
    {
        InterstitialState = AdState.Created;
        Log("CreateInterstitial", "interstitial created for unit " + adUnitId);
    }

    public void RequestInterstitial()
    {
        if (!HasView(InterstitialState))
        {
            Refuse("RequestInterstitial", "no interstitial created");
            return;
        }
        InterstitialState = AdState.Loaded;
        Log("RequestInterstitial", "interstitial loaded");
    }

    // An interstitial is shown once per load.
    public void ShowInterstitial()
    {
        if (InterstitialState != AdState.Loaded)
        {
            Refuse("ShowInterstitial", "no interstitial loaded (" + InterstitialState + ")");
            return;
        }
        InterstitialState = AdState.Shown;
        Log("ShowInterstitial", "interstitial shown (no ad is drawn)");
    }

    public void DestroyInterstitial()
    {
        if (!HasView(InterstitialState))
        {
            Refuse("DestroyInterstitial", "no interstitial created");
            return;
        }
        InterstitialState = AdState.Destroyed;
        Log("DestroyInterstitial", "interstitial destroyed");
    }
}
