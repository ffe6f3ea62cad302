// Stand-in for the hearing-aid maker's FitAppBaseShared.CloudPro (not served by any registry).
namespace FitAppBaseShared.CloudPro
{
    /// <summary>
    /// Answer to an I2C frame request.
    /// </summary>
    public class IICSendFrameRequestAnswerDto : CloudBaseDto
    {
        /// <summary>
        /// Bytes the hearing instrument answered.
        /// </summary>
        public byte[] AnswerData { get; set; }
    }
}
