// Stand-in: the device's FAPI request codes are not in the repository; these values only let the client run against a stand-in device.
namespace FapiProtocol.Core.Internals.Request
{
    /// <summary>
    /// First byte of a request: what the client asks for.
    /// </summary>
    internal enum RequestCode : byte
    {
        CreateSession = 0x01,
        CloseSession = 0x02,
        ProgrammingRequest = 0x03,
        ProgrammingRequestFrag = 0x04
    }
}
