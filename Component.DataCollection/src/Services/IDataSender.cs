using System.Net.Http;

namespace Component.DataCollection.Services;

/// <summary>
///     Public interface for sending telemetry data.
/// </summary>
public interface IDataSender : ILogEvents
{
    /// <summary>
    ///     API Key to call the given endpoint. Can be set and reset by client without the need to restart the sender.
    /// </summary>
    string XFunctionsKey { get; set; }

    /// <summary>
    ///     Sends telemetry data.
    /// </summary>
    /// <param name="address"> The endpoint to send the data to.</param>
    /// <param name="data"> The data to be sent.</param>
    /// <returns>
    ///     If given endpoint exists, <see cref="HttpResponseMessage" />, returned from endpoint; otherwise null.
    /// </returns>
    HttpResponseMessage Send(string address, HITelemetryData data);
}
