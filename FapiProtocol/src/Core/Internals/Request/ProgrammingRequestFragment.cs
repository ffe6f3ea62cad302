/*
 * Fragment of a programming request: the 4-byte header with the ProgrammingRequestFrag code and
 * token, followed by this fragment's payload bytes.
 */
using System.Linq;

namespace FapiProtocol.Core.Internals.Request
{
    internal class ProgrammingRequestFragment : RequestHeaders
    {
        private readonly byte[] _payload;

        internal ProgrammingRequestFragment(byte sessionToken, byte[] payload) : base(RequestCode.ProgrammingRequestFrag, sessionToken)
        {
            _payload = payload;
        }

        internal override byte[] ToBytes()
        {
            return base.ToBytes().Concat(_payload).ToArray();
        }
    }
}
