using System.Globalization;
using System.Resources;

namespace DRALADEX.Maui.Localization;

/// <summary>
/// The app's texts by key from the app's text resources in the asked culture; a key without a text
/// is shown as the key itself.
/// </summary>
public class LocalizationService : ILocalizationService
{
    private static readonly ResourceManager Texts = new("DRALADEX.Maui.Localization.Texts", typeof(LocalizationService).Assembly);

    /// <inheritdoc />
    public string GetLocalizedString(string key) => GetLocalizedStringByExplicitCultureInfo(CultureInfo.CurrentUICulture, key);

    /// <inheritdoc />
    public string GetLocalizedStringByExplicitCultureInfo(CultureInfo cultureInfo, string key)
    {
        try
        {
            return Texts.GetString(key, cultureInfo) ?? key;
        }
        catch (MissingManifestResourceException)
        {
            return key;
        }
    }
}
