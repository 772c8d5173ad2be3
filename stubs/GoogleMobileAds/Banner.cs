// Stand-in for the ad SDK's banner (GoogleMobileAds.Api): BannerView, AdSize and AdRequest.
// LoadAd fills the banner with a blank ad at once; Show and Hide keep whether it is shown, which
// the host and tests read from BannerView.current.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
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
        // The banner made last, or null before any.
        public static BannerView current;

        public bool isShown;

        public event EventHandler<EventArgs> AdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            current = this;
        }

        public void LoadAd(AdRequest request)
        {
            if (AdLoaded != null)
                AdLoaded(this, EventArgs.Empty);
        }

        public void Show()
        {
            isShown = true;
        }

        public void Hide()
        {
            isShown = false;
        }
    }
}
