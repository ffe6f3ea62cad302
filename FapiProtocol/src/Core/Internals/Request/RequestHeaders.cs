/*
 * Common base and factory for request frames. Each frame starts with a 4-byte header made of the
 * request code, the session token and two zero bytes. Subclasses override ToBytes to append their
 * own bytes, which keeps this header the same length as the client's HeaderLength.
 */
namespace FapiProtocol.Core.Internals.Request
{
    internal abstract class RequestHeaders
    {
        private readonly RequestCode _requestCode;
        private readonly byte _sessionToken;

        protected RequestHeaders(RequestCode requestCode, byte sessionToken)
        {
            _requestCode = requestCode;
            _sessionToken = sessionToken;
        }

        /// <summary>
        /// Factory methods let callers build frames without naming the subclasses.
        /// </summary>
        internal static CloseSession CloseSession(byte sessionToken)
        {
            return new CloseSession(sessionToken);
        }

        internal static ProgrammingRequest ProgrammingRequest(byte sessionToken, byte[] payload)
        {
            return new ProgrammingRequest(sessionToken, payload);
        }

        internal static ProgrammingRequestFragment ProgrammingRequestFragment(byte sessionToken, byte[] payload)
        {
            return new ProgrammingRequestFragment(sessionToken, payload);
        }

        internal static StartSession StartSession(byte[] randomId)
        {
            return new StartSession(randomId);
        }

        /// <summary>
        /// The last two header bytes are always sent as zero.
        /// </summary>
        internal virtual byte[] ToBytes()
        {
            return new[]
            {
                (byte)_requestCode, _sessionToken,
                (byte)0x00, (byte)0x00
            };
        }
    }
}
