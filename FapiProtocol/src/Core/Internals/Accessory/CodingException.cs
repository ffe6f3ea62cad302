namespace FapiProtocol.Core.Internals.Accessory
{
    /// <summary>
    /// A resource cannot be decoded.
    /// </summary>
    internal class CodingException : Exception
    {
        public CodingException(ErrorCode errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Why the resource cannot be decoded.
        /// </summary>
        public ErrorCode ErrorCode { get; }
    }
}
