// Stand-in for the hearing-aid maker's FitAppBaseShared.CloudPro (not served by any registry).
namespace FitAppBaseShared.CloudPro
{
    /// <summary>
    /// Request that the wearer confirm a remote fitting by a hearing-care professional.
    /// </summary>
    public class ConfirmationRequestDto : CloudBaseDto
    {
        /// <summary>
        /// Name of the hearing-care professional asking.
        /// </summary>
        public string HcpName { get; set; }

        /// <summary>
        /// Time the wearer has to answer.
        /// </summary>
        public int Timeout { get; set; }
    }
}
