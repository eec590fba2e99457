using admob;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// One in each scene: the scripts ask it for AdMob interstitials, Unity ads and the AdMob banner.
/// </summary>
public class AdsManager : MonoBehaviour
{

    public static AdsManager Instance;


    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Admob.Instance().loadInterstitial();
    }

    public void ShowInterstitial()
    {
        Admob ad = Admob.Instance();
        if (ad.isInterstitialReady())
        {
            ad.showInterstitial();
            // Asks for the next one, so that one can be ready when it is wanted again.
            ad.loadInterstitial();
        }
    }

    public void ShowUnityAdd()
    {
        if (Advertisement.IsReady())
            Advertisement.Show();
    }

    public void ShowInterstitialAndUnity()
    {
        if (Admob.Instance().isInterstitialReady())
            ShowInterstitial();
        else
            ShowUnityAdd();
    }

    public void ShowUnityAddAndAdmob()
    {
        if (Advertisement.IsReady())
            ShowUnityAdd();
        else
            ShowInterstitial();
    }

    public void ShowBannerAtTop()
    {
        Admob.Instance().showBanner("top");
    }

    public void HideBanner()
    {
        Admob.Instance().removeBanner();
    }
}
