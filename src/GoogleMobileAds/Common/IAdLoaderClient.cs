/*
 * Declares an ad loader that takes a request and raises an event on load failure or on a loaded
 * custom native template ad.
 */
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common {
  public interface IAdLoaderClient {
    event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

    void LoadAd(AdRequest request);
  }
}
