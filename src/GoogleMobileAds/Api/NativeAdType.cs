namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Type of native ad.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// An ad with an asset grid (e.g. title, image, button) whose components are determined by
        /// the template ID. The template ID is obtained through the Dev console.
        /// </summary>
        CustomTemplate
    }
}
