using System.Globalization;
using Component.Contracts;

namespace DRALADEX.Core.Services.Localization;

/// <summary>
/// The culture the app shows its texts in: the UI culture the localization reads its texts for.
/// </summary>
public class CultureInfoService : ICultureInfoService
{
    /// <summary>
    /// The current UI culture.
    /// </summary>
    public CultureInfo GetCurrentCulture() => CultureInfo.CurrentUICulture;
}
