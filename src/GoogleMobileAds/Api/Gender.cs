/*
 * Gender categories, with Unknown first and therefore the default value.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
