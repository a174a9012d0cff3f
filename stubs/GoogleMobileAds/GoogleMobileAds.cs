// Stand-in for the Google Mobile Ads SDK's ad classes, not the ad service: only the members that Admobs calls.
// LoadAd loads an ad at once, and showing one or destroying a shown banner writes a line; a shown interstitial is used up.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        private AdPosition position;
        private bool loaded;
        private bool shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public void Show()
        {
            if (loaded && !shown)
            {
                shown = true;
                Console.WriteLine("Banner ad shown at " + position);
            }
        }

        public void Destroy()
        {
            if (shown)
            {
                Console.WriteLine("Banner ad removed from " + position);
            }
            loaded = false;
            shown = false;
        }
    }

    public class InterstitialAd
    {
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Console.WriteLine("Interstitial ad shown");
            }
        }
    }
}
