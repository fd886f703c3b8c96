namespace GoogleMobileAds.Api {
  // The list of genders used with MobileAdsEventHandler.
  public enum Gender {
    /// <summary>
    /// Unknown is first, so it is the enum's default value.
    /// </summary>
    Unknown,
    Male,
    Female,
  }
}
