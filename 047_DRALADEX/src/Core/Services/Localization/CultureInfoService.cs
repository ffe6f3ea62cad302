using Component.Contracts;

namespace DRALADEX.Core.Services.Localization;

/// <summary>
/// CultureInfoService of the app.
/// </summary>
public class CultureInfoService
{
}
