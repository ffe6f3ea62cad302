/*
 * Carries the details of a remote fitting request: the relay connection values, patient and caller
 * identifiers, and trace header values.
 */
using System.Diagnostics.CodeAnalysis;

namespace Component.CloudProMobile.SignalRClient.Contracts
{
    [ExcludeFromCodeCoverage]
    public class RemoteFittingRequest
    {
        public string ConnexxId { get; set; }
        public string PatientId { get; set; }
        public string ConnexxPatientId { get; set; }
        public string ChannelToken { get; set; }
        public string RelayUrl { get; set; }
        public string HubName { get; set; }
        public string RequestId { get; set; }
        public string CorrelationContext { get; set; }
        public string TraceParent { get; set; }
        public string TraceState { get; set; }
        /// <summary>
        /// True only when ChannelToken, HubName and RelayUrl are all non-null and not whitespace;
        /// no other property is checked.
        /// </summary>
        public bool IsValid() => !string.IsNullOrWhiteSpace(ChannelToken)
                                 && !string.IsNullOrWhiteSpace(HubName)
                                 && !string.IsNullOrWhiteSpace(RelayUrl);
    }
}
