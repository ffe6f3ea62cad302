namespace DRALADEX.Core.Services.Managers;

/// <summary>
/// VersionCheckManager of the app.
/// </summary>
public class VersionCheckManager : IVersionCheckManager
{
}
