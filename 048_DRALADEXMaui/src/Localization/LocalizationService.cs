namespace DRALADEX.Maui.Localization;

/// <summary>
/// LocalizationService of the app.
/// </summary>
public class LocalizationService
{
}
