using Component.Contracts.Models;

namespace Component.Telecare.Connection;

/// <summary>
/// Configuration keys of the Telecare connection.
/// </summary>
public static class ConfigurationKeys
{
    private const string ServiceName = "Telecare.Connection";

    /// <summary>
    /// The serial numbers are the ones the app stores when the hearing aids connect.
    /// </summary>
    private const string SerialNumberServiceName = "DataProviderHiSerialNumber";

    public static readonly ConfigurationKey<string> SerialNumberLeft = new(SerialNumberServiceName, nameof(SerialNumberLeft));

    public static readonly ConfigurationKey<string> SerialNumberRight = new(SerialNumberServiceName, nameof(SerialNumberRight));

    /// <summary>
    /// The page shown once a connection is made; the app sets it.
    /// </summary>
    public static readonly ConfigurationKey<string> NavigationPathAfterSuccessfulConnection = new(ServiceName, nameof(NavigationPathAfterSuccessfulConnection));
}
