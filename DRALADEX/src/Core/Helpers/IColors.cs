namespace DRALADEX.Core.Helpers;

/// <summary>
/// Colors of the app.
/// </summary>
public interface IColors
{
}
