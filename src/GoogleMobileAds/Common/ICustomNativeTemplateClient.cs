using System.Collections.Generic;

namespace GoogleMobileAds.Common {
  // This interface is required by platform implementations of CustomNativeTemplateAd
  public interface ICustomNativeTemplateClient {
    // Returns the ID for the loaded custom native template.
    string GetTemplateId();

    // Gets an asset of image type, returning a byte array that can be used to
    // create a Texture2D
    byte[] GetImageByteArray(string key);

    // Returns a list of the asset keys found  in the loaded custom native
    // template ad.
    List<string> GetAvailableAssetNames();

    // Gets an asset of text type, returns null if the asset doesn't exist.
    string GetText(string key);

    // Calls the ad server to register a click.
    // Only "image" and "text" asset names are supported.
    void PerformClick(string assetName);

    // Calls the ad server to record an impression.
    void RecordImpression();
  }
}
