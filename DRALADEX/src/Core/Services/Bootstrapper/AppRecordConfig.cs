using Component.Contracts.Models;

namespace DRALADEX.Core.Services.Bootstrapper;

/// <summary>
/// The app record this build runs as.
/// </summary>
public static class AppRecordConfig
{
    /// <summary>
    /// The app record, set once the brand is known.
    /// </summary>
    public static AppRecord AppRecord { get; set; }
}
