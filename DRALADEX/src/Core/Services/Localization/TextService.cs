namespace DRALADEX.Core.Services.Localization;

/// <summary>
/// TextService of the app.
/// </summary>
public class TextService : ITextService
{
}
