using System.Globalization;
using Component.Contracts.Models;

namespace Component.Consent.Constant;

/// <summary>
/// Configuration keys of the consent component.
/// </summary>
public static class ConfigurationKeys
{
    /// <summary>
    /// The language the user picked for consent texts.
    /// </summary>
    public static readonly ConfigurationKey<CultureInfo> SelectedCultureLanguage =
        new ConfigurationKey<CultureInfo>("Component.Consent.LanguageSelected", "LanguageSelectedKey", null);
}
