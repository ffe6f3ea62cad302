// Stand-in: the device's FAPI response codes are not in the repository; these values only let the client run against a stand-in device.
namespace FapiProtocol.Core.Internals.Request
{
    /// <summary>
    /// First byte of a reply: what the device answers.
    /// </summary>
    internal enum ResponseCode : byte
    {
        SessionStarted = 0x01,
        SessionClosed = 0x02,
        ProgrammingResponse = 0x03,
        ProgrammingResponseFrag = 0x04,
        ErrorInvalidToken = 0x05,
        SessionExpired = 0x06
    }
}
