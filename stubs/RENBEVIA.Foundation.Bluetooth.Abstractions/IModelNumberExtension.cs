// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Model number of the hearing instruments.
    /// </summary>
    public interface IModelNumberExtension : IReadableExtension<string>
    {
    }
}
