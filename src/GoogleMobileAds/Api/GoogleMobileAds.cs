using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The position of the AdView.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Display at the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Display at the bottom of the screen.
        /// </summary>
        Bottom = 1,
    };

    /// <summary>
    /// Unknown is 0, so an unset Gender defaults to Unknown.
    /// </summary>
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    };
}
