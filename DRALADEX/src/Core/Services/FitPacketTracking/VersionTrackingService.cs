using Component.Contracts;

namespace DRALADEX.Core.Services.FitPacketTracking;

/// <summary>
/// The version of the running app, as the platform's version tracking reports it.
/// </summary>
public class VersionTrackingService : IApplicationVersionService, IVersionTrackingService
{
    private readonly Microsoft.Maui.ApplicationModel.IVersionTracking _versionTracking;

    /// <summary>
    /// Reads the platform's version tracking.
    /// </summary>
    public VersionTrackingService(Microsoft.Maui.ApplicationModel.IVersionTracking versionTracking)
    {
        _versionTracking = versionTracking;
    }

    /// <summary>
    /// The running app's version.
    /// </summary>
    public Version CurrentVersion => Version.Parse(_versionTracking.CurrentVersion);
}
