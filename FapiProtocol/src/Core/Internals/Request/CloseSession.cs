/*
 * Close-session request: only the 4-byte header with the CloseSession code and token.
 */
namespace FapiProtocol.Core.Internals.Request
{
    internal class CloseSession : RequestHeaders
    {
        internal CloseSession(byte sessionToken) : base(RequestCode.CloseSession, sessionToken)
        {
        }
    }
}
