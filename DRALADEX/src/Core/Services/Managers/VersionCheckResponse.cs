namespace DRALADEX.Core.Services.Managers;

/// <summary>
/// VersionCheckResponse of the app.
/// </summary>
public class VersionCheckResponse
{
}
