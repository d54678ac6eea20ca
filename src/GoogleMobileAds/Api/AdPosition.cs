namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the positions allowed for our banner view.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions the banner at the top of the screen. 
        /// </summary>
        Top = 0,

        /// <summary>
        /// Positions a banner at the bottom of the screen.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Positions a banner at the top left of the screen. 
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Positions a banner at the top right of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Positions a banner at the bottom left of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Positions a banner at the bottom right of the screen.
        /// </summary>
        BottomRight = 5
    }
}
