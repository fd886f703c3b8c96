namespace GoogleMobileAds.Api {
  // Describes the string identifiers for the types of native ads that can be
  // built and shown using the API.
  public enum NativeAdType {
    /// <summary>
    /// The only member, so it is also the enum's default value.
    /// </summary>
    CustomTemplate
  }
}
