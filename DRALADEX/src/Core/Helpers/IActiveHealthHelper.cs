namespace DRALADEX.Core.Helpers;

/// <summary>
/// ActiveHealthHelper of the app.
/// </summary>
public interface IActiveHealthHelper
{
}
