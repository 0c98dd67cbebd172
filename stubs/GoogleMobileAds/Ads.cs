// A plain stand-in for the Google Mobile Ads plug-in's types that src/GoogleMobileAds and the game
// use: there is no ad network; a banner only reports when it is shown or hidden.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        private readonly string adUnitId;
        private readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request) { }

        public void Show() { Engine.Report("banner " + adUnitId + " shown at " + position); }

        public void Hide() { Engine.Report("banner " + adUnitId + " hidden"); }
    }
}
