namespace Component.Wellbeing.Abstractions.Models
{
    // Themes the component can use.

    public enum Theme
    {
        /// <summary>
        /// Unknown is the first member, so a default Theme value reads as Unknown.
        /// </summary>
        Unknown,
        Flat,
        Modern
    }
}
