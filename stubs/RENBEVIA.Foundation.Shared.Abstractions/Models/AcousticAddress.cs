// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Models
{
    /// <summary>
    /// Address of a hearing instrument on the acoustic link.
    /// </summary>
    public class AcousticAddress
    {
    }
}
