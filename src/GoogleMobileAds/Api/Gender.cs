namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the gender of a user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Value representing an unknown gender.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Value representing a male gender
        /// </summary>
        Male = 1,

        /// <summary>
        /// Value representing a female gender.
        /// </summary>
        Female = 2
    }
}
