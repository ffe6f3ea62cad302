// Stand-in: the coding schemes of the accessory resources are not in the repository and are not worked out here; this base knows no scheme, so nothing is decoded.
namespace FapiProtocol.Core.Internals.Accessory
{
    /// <summary>
    /// The coding schemes a decoder reads its resource with. None is part of this build: every member that would
    /// need one fails with <see cref="ErrorCode.UnknownCodingScheme"/>.
    /// </summary>
    internal abstract class CoderCommon
    {
        /// <summary>
        /// Bytes in front of the message.
        /// </summary>
        protected static int HeaderLengthInBytes => throw NoScheme();

        /// <summary>
        /// The predefined schemes: none.
        /// </summary>
        protected IDictionary<EncodingScheme, byte[]> EncodingSchemeTable { get; } = new Dictionary<EncodingScheme, byte[]>();

        /// <summary>
        /// The bits a scheme takes from one channel value.
        /// </summary>
        protected static byte ExtractBits(byte value, byte bitCount)
        {
            throw NoScheme();
        }

        /// <summary>
        /// Checks a scheme read from a resource.
        /// </summary>
        protected static void ValidateScheme(byte[] scheme)
        {
            throw NoScheme();
        }

        private static CodingException NoScheme()
        {
            return new CodingException(ErrorCode.UnknownCodingScheme, "No coding scheme is part of this build.");
        }
    }
}
