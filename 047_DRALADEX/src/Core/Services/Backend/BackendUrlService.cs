using Component.Contracts;
using Component.Telecare.Chat.Services.Interfaces;

namespace DRALADEX.Core.Services.Backend;

/// <summary>
/// The app's backend addresses: the chat component's addresses of the configured environment,
/// and the regulatory data address on the same host.
/// </summary>
public class BackendUrlService : Component.Telecare.Chat.Services.BackendUrlService, IRegulatoryDataApiUrl, IBackendUrlService
{
    private const string RegulatoryDataPath = "/api/app/regulatory-data";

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
    public string GetRegulatoryDataPathToApi
    {
        get
        {
            if (BaseUri is null)
            {
                Task.Run(EvaluateBaseUri).GetAwaiter().GetResult();
            }

            return BaseUri + RegulatoryDataPath;
        }
    }
}
