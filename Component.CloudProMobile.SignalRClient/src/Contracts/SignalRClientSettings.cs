/*
 * Holds the values SignalRClient.Start reads to build a hub connection: URL, hub name, header
 * values, timeouts and the auto-reconnect flag.
 */
namespace Component.CloudProMobile.SignalRClient.Contracts
{
    public class SignalRClientSettings
    {
        public string HcpConnexxId { get; set; }
        public string PatientAppId { get; set; }
        public bool AutoReconnectEnbaled { get; set; }
        public string HubName { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// Milliseconds; converted with TimeSpan.FromMilliseconds into the connection's deadlock
        /// timeout.
        /// </summary>
        public double HubConnectionDeadlockErrorTimeout { get; set; }
        public string ConnectionToken { get; set; }
        public string RequestId { get; set; }
        public string CorrelationContext { get; set; }
        public string TraceParent { get; set; }
        public string TraceState { get; set; }
        /// <summary>
        /// Milliseconds Start allows for the hub to acknowledge registration before returning
        /// false.
        /// </summary>
        public int SignalRHubConnectionTimeout { get; set; }
        public int SignalRReconnectTimeout { get; set; }
    }
}
