namespace DRALADEX.Core;

/// <summary>
/// InitializationHelper of the app.
/// </summary>
public class InitializationHelper
{
}
