// Plain stand-in for the ad network's SDK (GoogleMobileAds.Api): an interstitial that loads at once and a
// banner. No network and no money: showing or hiding an ad only logs it.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd() => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            UnityEngine.Debug.Log("Interstitial ad " + adUnitId + " shown");
            loaded = false;
        }
    }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId) => this.adUnitId = adUnitId;

        public void LoadAd()
        {
        }

        public void Hide() => UnityEngine.Debug.Log("Banner ad " + adUnitId + " hidden");
    }
}
