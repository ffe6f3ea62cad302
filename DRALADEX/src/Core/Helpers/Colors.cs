namespace DRALADEX.Core.Helpers;

/// <summary>
/// Colors of the app.
/// </summary>
public class Colors : IColors
{
}
