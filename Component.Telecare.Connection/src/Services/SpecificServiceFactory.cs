using Component.Contracts;
using Component.Http.Abstractions;
using Component.Http.Services.Contracts;
using Component.Telecare.Connection.Models;

namespace Component.Telecare.Connection.Services;

/// <summary>
/// Creates the connect strategy of each connection way.
/// </summary>
public class SpecificServiceFactory(IHttpManager httpManager, ICorrelationService correlationService, IBackendUrlService backendUrlService, IConfigurationService configurationService)
    : ISpecificServiceFactory
{
    public IConnectionWaySpecificStrategy CreateStrategy(TelecareConnectionWay connectionWay, string webCode = null)
    {
        return connectionWay == TelecareConnectionWay.ViaCode
            ? new WebCodeConnectionStrategy(webCode, httpManager, correlationService, backendUrlService)
            : new SerialNumberConnectionStrategy(httpManager, correlationService, backendUrlService, configurationService);
    }
}
