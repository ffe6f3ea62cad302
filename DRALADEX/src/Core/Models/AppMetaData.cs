using Component.Contracts;

namespace DRALADEX.Core.Models;

/// <summary>
/// Facts about the app installation sent with collected data.
/// </summary>
public class AppMetaData : IAppMetaData
{
    /// <summary>
    /// The app's version.
    /// </summary>
    public string SoftwareVersion { get; init; }

    /// <summary>
    /// The app's package name.
    /// </summary>
    public string SoftwareIdentification { get; init; }

    /// <summary>
    /// The phone's operating system.
    /// </summary>
    public string OsType { get; init; }

    /// <summary>
    /// The version of the phone's operating system.
    /// </summary>
    public string OsVersion { get; init; }

    /// <summary>
    /// The wearer the collected data belongs to.
    /// </summary>
    public string ConsenteeId { get; init; }

    /// <summary>
    /// The id of this installation of the app.
    /// </summary>
    public string InstallationId { get; init; }
}
