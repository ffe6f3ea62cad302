namespace DRALADEX.Core.Services.Managers;

/// <summary>
/// VersionCheckInfo of the app.
/// </summary>
public class VersionCheckInfo
{
}
