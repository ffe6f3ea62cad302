namespace DRALADEX.Core.Helpers;

/// <summary>
/// ActiveHealthHelper of the app.
/// </summary>
public class ActiveHealthHelper : IActiveHealthHelper
{
}
