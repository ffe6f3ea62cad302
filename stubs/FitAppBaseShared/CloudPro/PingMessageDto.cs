// Stand-in for the hearing-aid maker's FitAppBaseShared.CloudPro (not served by any registry).
namespace FitAppBaseShared.CloudPro
{
    /// <summary>
    /// A ping, echoed back to its sender.
    /// </summary>
    public class PingMessageDto : CloudBaseDto
    {
    }
}
