// Stand-in for the hearing-aid maker's FitAppBaseShared.CloudPro (not served by any registry).
namespace FitAppBaseShared.CloudPro
{
    /// <summary>
    /// Request to connect the hearing instruments and start their programming mode.
    /// </summary>
    public class ConnectToHearingAidsRequestDto : CloudBaseDto
    {
        /// <summary>
        /// Number of connection attempts.
        /// </summary>
        public int ConnectionRetries { get; set; }

        /// <summary>
        /// Time in milliseconds one attempt may take.
        /// </summary>
        public int ConnectionTimeout { get; set; }
    }
}
