using UnityEngine;

/// <summary>
/// Ads manager for banner and interstitial ads.
/// </summary>
public class GoogleAdmobAdsHandler : MonoBehaviour
{
    public static GoogleAdmobAdsHandler Instance = null;
    string m_CurrentInterstitalID = string.Empty;
    string m_CurrentBannerID = string.Empty;
    static GoogleAdmobAds m_Ads = null;

    /// <summary>
    /// values - initial
    /// </summary>
    [HeaderAttribute("Android values:")]
    public string m_AndrBannerID = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    public string m_AndrInterstitialID = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
    [HeaderAttribute("IOS values:")]
    public string m_IosBannerID = "YOUR_IOS_BANNER_AD_UNIT_ID";
    public string m_IosInterstitialID = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";

    [SpaceAttribute]
    public bool m_ShowBannerAdsOnStart = true;
    public bool m_RequestBannerAdsOnDisplay = false;
    public bool m_RequestBannerAdsOnHide = false;

    public bool m_DontDestroyOnLoad = false;

    /// <summary>
    /// Always uses the Android unit IDs on every platform; the iOS fields are not read.
    /// </summary>
    void RefreshPlatformAdsUnits()
    {
        // FORCE ANDROID IDs
        m_CurrentInterstitalID = m_AndrInterstitialID;
        m_CurrentBannerID = m_AndrBannerID;
    }

    /// <summary>
    /// Unit IDs are set before any creation so the banner is created with the current ID.
    /// </summary>
    void Awake()
    {
        RefreshPlatformAdsUnits();
        // Only the first handler wakes the ads; later handlers keep their own Instance reference
        // unset and do nothing more.
        if (Instance == null)
        {
            Instance = this;
            // m_Ads is static, so a later first handler, for example after a scene reload, skips
            // creating and requesting the banner again.
            if (m_Ads == null)
            {
                m_Ads = GoogleAdmobAds.getInstance();
                initialiseBannerAds();
            }

            if (m_DontDestroyOnLoad)
            {
                DontDestroyOnLoad(this.gameObject);
            }
        }
    }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <returns>The instance.</returns>
    public static GoogleAdmobAdsHandler getInstance()
    {
        return Instance;
    }


    /// <summary>
    /// The banner is created and requested before it is shown or hidden, so the calls act on an
    /// existing view.
    /// </summary>
    void initialiseBannerAds()
    {
        CreateBannerAds();
        RequestBannerAds();
        if (!m_ShowBannerAdsOnStart)
        {
            //Hide Ads On Start
            HideBannerAds();
        }
        else
        {
            ShowBannerAds();
        }
    }

    /// <summary>
    /// Function to create banner ad.
    /// </summary>
    public void CreateBannerAds()
    {
        if (m_Ads != null)
        {
            m_Ads.CreateBannerView(m_CurrentBannerID);
        }
    }

    /// <summary>
    /// Requests the banner ads.
    /// </summary>
    public void RequestBannerAds()
    {
        if (m_Ads != null)
        {
            m_Ads.RequestBanner();
        }
    }
    /// <summary>
    /// Creates the interstitial ads.
    /// </summary>
    public void CreateInterstitialAds()
    {
        if (m_Ads != null)
        {
            m_Ads.CreateInterstitial(m_CurrentInterstitalID);
        }
    }

    /// <summary>
    /// Function to request interstitial ad.
    /// </summary>
    public void RequestInterstitialAds()
    {
        if (m_Ads != null)
        {
            m_Ads.RequestInterstitial();
        }
    }

    /// <summary>
    /// Function to show banner ad.
    /// </summary>
    public void ShowBannerAds()
    {
        if (m_Ads != null)
        {
            m_Ads.showBannerAds();

            // When this is set, each show also asks for a new banner.
            if (m_RequestBannerAdsOnDisplay)
            {
                m_Ads.RequestBanner();
            }
        }
    }

    /// <summary>
    /// Function to hide banner ad.
    /// </summary>
    public void HideBannerAds()
    {
        if (m_Ads != null)
        {
            m_Ads.HideBanner();

            if (m_RequestBannerAdsOnHide)
            {
                m_Ads.RequestBanner();
            }
        }
    }

    /// <summary>
    /// Function to destroy banner ad.
    /// </summary>
    public void DestroyBannerAds()
    {
        if (m_Ads != null)
        {
            m_Ads.DestroyBanner();
        }
    }

    /// <summary>
    /// Shows the interstitial ads.
    /// </summary>
    public void ShowInterstitialAds()
    {
        if (m_Ads != null)
        {
            m_Ads.ShowInterstitial();
        }
    }

    /// <summary>
    /// Destroies the interstitial ads.
    /// </summary>
    public void DestroyInterstitialAds()
    {
        if (m_Ads != null)
        {
            m_Ads.DestroyInterstitial();
        }
    }
}
