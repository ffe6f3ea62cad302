namespace Component.Telecare.AsyncRemoteFitting.Interfaces;

/// <summary>
/// The remote fitting backend's address and its endpoint formats ({0} = the patient id).
/// </summary>
public interface IBackendUrlService
{
    string BaseEndpoint { get; set; }

    string DownloadFittingSettingsEndpoint { get; }

    string UpdateFittingStatusEndpoint { get; }

    string GetFittingMetaData { get; }

    /// <summary>
    /// Sets the base address from the configured environment.
    /// </summary>
    Task EvaluateBaseUri();
}
