// Stand-in: the device's FAPI error codes and their names are not in the repository; none is defined here, so every code reads as undefined.
namespace FapiProtocol.Core.Models
{
    /// <summary>
    /// The error codes a hearing instrument answers FAPI requests with.
    /// </summary>
    public enum FapiErrorCode : byte
    {
    }
}
