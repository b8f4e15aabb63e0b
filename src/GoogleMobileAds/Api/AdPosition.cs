using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents where banner ads should be located within your app.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Banner positioned at the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Banner positioned at the bottom of the screen.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Banner positioned at the top left of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Banner positioned at the top right of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Banner positioned at the bottom left of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Banner positioned at the bottom right of the screen.
        /// </summary>
        BottomRight = 5
    }
}
