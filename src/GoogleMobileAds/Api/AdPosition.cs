namespace GoogleMobileAds.Api
{
    // The position of a banner on the screen.
    public enum AdPosition
    {
        /// <summary>
        /// Members are numbered from zero in declaration order, so inserting one renumbers every
        /// member after it.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
