namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies positions for view on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values follow declaration order, so Top is 0 and Center is 6.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
