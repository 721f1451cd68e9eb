using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The player's ads: a banner loaded at start, and an interstitial shown between games.
/// </summary>
public class AdsScript : MonoBehaviour
{
    public string bannerId;
    public string interstitialId;

    public BannerView banner;
    public InterstitialAd interstitial;

    public virtual void Start()
    {
        banner = new BannerView(bannerId);
        banner.LoadAd();
    }

    public virtual void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.LoadAd();
    }

    public virtual void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
            interstitial.Show();
        // The count of games between two ads starts over.
        GetComponent<PlayerScript>().ResetGamesPlayed();
    }

    public virtual void HideBanner()
    {
        banner.Hide();
    }
}
