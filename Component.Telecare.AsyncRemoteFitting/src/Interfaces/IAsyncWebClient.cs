using Component.Telecare.AsyncRemoteFitting.Models;

namespace Component.Telecare.AsyncRemoteFitting.Interfaces;

/// <summary>
/// Calls to the remote fitting backend for the signed-in patient.
/// </summary>
public interface IAsyncWebClient
{
    /// <summary>
    /// Downloads the fitting file; its content is the raw text.
    /// </summary>
    Task<Component.Http.Model.Response<object>> GetFittingSettings();

    /// <summary>
    /// Reads the fitting's metadata.
    /// </summary>
    Task<Component.Http.Model.Response<FittingMetaData>> GetFittingMetadata();

    /// <summary>
    /// Whether a fitting waits that is neither applied nor deleted.
    /// </summary>
    Task<bool> IsNewRemoteFittingAvailable();

    /// <summary>
    /// Marks the fitting as applied.
    /// </summary>
    Task UpdateFittingStatus();
}
