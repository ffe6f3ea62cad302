namespace FapiProtocol.Core.Internals.Accessory
{
    /// <summary>
    /// Reads the message an accessory resource holds.
    /// </summary>
    internal interface IFapiAccessoryDecoder
    {
        /// <summary>
        /// The message in the resource.
        /// </summary>
        byte[] RetrieveMessage(Stream stream);
    }
}
