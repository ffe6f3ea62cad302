using Component.Http.Abstractions;
using Component.Http.Services.Contracts;
using Component.Telecare.Connection.Models;

namespace Component.Telecare.Connection.Services;

/// <summary>
/// Connects with the code the professional gave the wearer.
/// </summary>
public class WebCodeConnectionStrategy(string webCode, IHttpManager httpManager, ICorrelationService correlationService, IBackendUrlService backendUrlService)
    : ConnectionStrategy(httpManager, correlationService)
{
    public override TelecareConnectionWay ConnectionWay => TelecareConnectionWay.ViaCode;

    public override Task<TelecareConnectionResponseWrapper> ConnectAsync(string password)
    {
        return PostAsync(backendUrlService.TelecareWebCodeConnectionUrl, new Dictionary<string, string>
        {
            { "code", webCode },
            { "password", password }
        });
    }
}
