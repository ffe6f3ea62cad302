// Stand-in for the hearing-aid maker's FitAppBaseShared.CloudPro (not served by any registry).
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;

namespace FitAppBaseShared.CloudPro
{
    /// <summary>
    /// A control signal of the session.
    /// </summary>
    public class CloudProSignalDto : CloudBaseDto
    {
        /// <summary>
        /// Signal to carry out.
        /// </summary>
        public CloudProSignal SignalToExecute { get; set; }
    }
}
