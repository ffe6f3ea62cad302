namespace DRALADEX.Core.Services.Localization;

/// <summary>
/// The app's texts.
/// </summary>
public interface ITextService
{
}
