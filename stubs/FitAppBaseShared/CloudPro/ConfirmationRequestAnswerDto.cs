// Stand-in for the hearing-aid maker's FitAppBaseShared.CloudPro (not served by any registry).
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;

namespace FitAppBaseShared.CloudPro
{
    /// <summary>
    /// The wearer's answer to a confirmation request.
    /// </summary>
    public class ConfirmationRequestAnswerDto : CloudBaseDto
    {
        /// <summary>
        /// The answer.
        /// </summary>
        public ConfirmationResult Result { get; set; }
    }
}
