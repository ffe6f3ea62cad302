using System.Globalization;

namespace Component.Contracts
{
    /// <summary>
    /// Localized strings by resource key.
    /// </summary>
    public interface ILocalizationService
    {
        /// <summary>
        /// The string for the key in the current UI culture.
        /// </summary>
        string GetLocalizedString(string key);

        /// <summary>
        /// The string for the key in the given culture.
        /// </summary>
        string GetLocalizedStringByExplicitCultureInfo(CultureInfo cultureInfo, string key);
    }
}
