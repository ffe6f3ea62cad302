using Component.Contracts;
using Component.Http.Abstractions;
using Component.Http.Services.Contracts;
using Component.Telecare.Connection.Extensions;
using Component.Telecare.Connection.Models;

namespace Component.Telecare.Connection.Services;

/// <summary>
/// Connects with the hashed serial numbers of the stored hearing aids.
/// </summary>
public class SerialNumberConnectionStrategy(IHttpManager httpManager, ICorrelationService correlationService, IBackendUrlService backendUrlService, IConfigurationService configurationService)
    : ConnectionStrategy(httpManager, correlationService)
{
    public override TelecareConnectionWay ConnectionWay => TelecareConnectionWay.ViaSerialNumber;

    public override async Task<TelecareConnectionResponseWrapper> ConnectAsync(string password)
    {
        return await PostAsync(backendUrlService.TelecareLoginSerialNumberUrl, new Dictionary<string, string>
        {
            { "serialNumberLeft", (await configurationService.GetConfiguration(ConfigurationKeys.SerialNumberLeft)).ToHashedValue() },
            { "serialNumberRight", (await configurationService.GetConfiguration(ConfigurationKeys.SerialNumberRight)).ToHashedValue() },
            { "password", password }
        });
    }
}
