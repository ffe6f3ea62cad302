// Stand-in for the hearing-aid maker's FitAppBaseShared.CloudPro (not served by any registry).
namespace FitAppBaseShared.CloudPro
{
    /// <summary>
    /// Acknowledges a message.
    /// </summary>
    public class AckMessageDto : CloudBaseDto
    {
    }
}
