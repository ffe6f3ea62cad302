namespace FapiProtocol.Core.Internals.Accessory
{
    /// <summary>
    /// Why a resource cannot be decoded.
    /// </summary>
    internal enum ErrorCode
    {
        UnknownCodingScheme,
        InvalidEncodedFileFormat,
        InvalidMessageLength
    }
}
