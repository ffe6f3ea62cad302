// Stand-in for the hearing-aid maker's FitAppBaseShared.CloudPro (not served by any registry).
namespace FitAppBaseShared.CloudPro
{
    /// <summary>
    /// Answer to a connect request, per side.
    /// </summary>
    public class ConnectToHearingAidsRequestAnswerDto : CloudBaseDto
    {
        /// <summary>
        /// Whether the left hearing instrument is connected.
        /// </summary>
        public bool LeftHiConnected { get; set; }

        /// <summary>
        /// Whether the right hearing instrument is connected.
        /// </summary>
        public bool RightHiConnected { get; set; }
    }
}
