namespace DRALADEX.Core.Services.Localization;

/// <summary>
/// The app's language.
/// </summary>
public interface ILocalizationManager
{
    /// <summary>
    /// The two-letter code of the current language.
    /// </summary>
    string GetCurrentLanguageCode();
}
