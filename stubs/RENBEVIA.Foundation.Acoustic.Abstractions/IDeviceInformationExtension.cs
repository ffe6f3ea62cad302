// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Acoustic.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Acoustic.Abstractions
{
    /// <summary>
    /// Device information of an acoustic hearing system.
    /// </summary>
    public interface IDeviceInformationExtension
    {
        /// <summary>
        /// Device id of one side.
        /// </summary>
        Guid GetGuid(Side side);
    }
}
