/*
 * Start-session request: the header with the CreateSession code and token 0, since no token exists
 * yet, followed by the whole client random ID.
 */
using System.Linq;

namespace FapiProtocol.Core.Internals.Request
{
    internal class StartSession : RequestHeaders
    {
        private readonly byte[] _randomId;

        internal StartSession(byte[] randomId) : base(RequestCode.CreateSession, 0)
        {
            _randomId = randomId;
        }

        internal override byte[] ToBytes()
        {
            return base.ToBytes().Concat(_randomId).ToArray();
        }
    }
}
