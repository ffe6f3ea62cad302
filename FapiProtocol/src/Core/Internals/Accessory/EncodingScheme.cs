// Stand-in: the code names only the custom scheme; its value and the predefined schemes are not in the repository.
namespace FapiProtocol.Core.Internals.Accessory
{
    /// <summary>
    /// The scheme a resource was coded with.
    /// </summary>
    internal enum EncodingScheme : byte
    {
        Custom
    }
}
