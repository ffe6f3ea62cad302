using Component.Contracts;
using Component.Telecare.Chat.Services.Interfaces;

namespace DRALADEX.Core.Services.Backend;

/// <summary>
/// The app's backend addresses: the chat component's addresses of the configured environment,
/// and the regulatory data and telemetry addresses on the same host.
/// </summary>
public class BackendUrlService : Component.Telecare.Chat.Services.BackendUrlService, IRegulatoryDataApiUrl, IBackendUrlService
{
    private const string RegulatoryDataPath = "/api/app/regulatory-data";
    private const string DataCollectionPath = "/api/data-collection/telemetry";

    /// <summary>
    /// Follows the configured environment.
    /// </summary>
    public BackendUrlService(IConfigurationService configurationService) : base(configurationService)
    {
    }

    /// <summary>
    /// The absolute address regulatory data is posted to; reads the environment first when its
    /// lookup has not completed yet.
    /// </summary>
    public string GetRegulatoryDataPathToApi => GetPathToApi(RegulatoryDataPath);

    /// <summary>
    /// The absolute address of the telemetry intake that the data collection sends feature events to.
    /// </summary>
    public string DataCollectionPathToApi => GetPathToApi(DataCollectionPath);

    private string GetPathToApi(string path)
    {
        if (BaseUri is null)
        {
            Task.Run(EvaluateBaseUri).GetAwaiter().GetResult();
        }

        return BaseUri + path;
    }
}
