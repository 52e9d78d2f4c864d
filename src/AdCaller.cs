/*
 * Shows ads from Google Mobile Ads, with Unity Ads video as a fallback. Start initializes both
 * SDKs, then loads a bottom banner and an interstitial. Other scripts reach the component through
 * the static instance set in Awake. The interstitial Show methods need InterstitialCall to have
 * run first.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
public class AdCaller : MonoBehaviour
{
    public static AdCaller instance;


    public static string BannerId;
    public static string InterstitialId;

    public static BannerView bannerView;
    InterstitialAd interstitial;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        MobileAds.Initialize("YOUR_ADMOB_APP_ID");
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        BannerCall();
        InterstitialCall();
    }

    public void BannerCall()
    {
        BannerId = "YOUR_ADMOB_BANNER_UNIT_ID";
        AdRequest request = new AdRequest.Builder()
            .Build();
        // Destroys any earlier banner before making a new one, so repeated calls keep one banner.
        bannerView?.Destroy();
        bannerView = new BannerView(BannerId, AdSize.SmartBanner, AdPosition.Bottom);
        bannerView.LoadAd(request);
    }
    public void InterstitialCall()
    {
        InterstitialId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
        interstitial = new InterstitialAd(InterstitialId);
        AdRequest request = new AdRequest.Builder()
            .Build();
        interstitial.LoadAd(request);
    }

    public void ShowAdChoice()
    {
        // The AdMob interstitial comes first; Unity video plays only when it isn't loaded, and
        // nothing shows if neither is ready.
        if(interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            if(Advertisement.IsReady())
            {
                Advertisement.Show("video");
            }
        }
    }
    public void ShowInterstitialAdOnly()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
    public void ShowUnityAdsOnly()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show("video");
        }
    }
}
