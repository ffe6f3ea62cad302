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
        /// The string for the key in the current UI culture, with the arguments put into its placeholders.
        /// </summary>
        string GetLocalizedString(string key, params string[] args) =>
            string.Format(CultureInfo.CurrentUICulture, GetLocalizedString(key), args);

        /// <summary>
        /// The string for the key in the given culture.
        /// </summary>
        string GetLocalizedStringByExplicitCultureInfo(CultureInfo cultureInfo, string key);
    }
}
