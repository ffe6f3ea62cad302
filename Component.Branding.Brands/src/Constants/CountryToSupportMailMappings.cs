using System.Collections.Generic;

namespace Component.Branding.Brands.Constants
{
    /// <summary>
    /// Country code to sales and marketing mail address, per brand family.
    /// </summary>
    public static class CountryToSupportMailMappings
    {
        /// <summary>
        /// The private labels' mapping; no address is known for them.
        /// </summary>
        public static IReadOnlyDictionary<string, string> PrivateLabel { get; } = new Dictionary<string, string>();
    }
}
