// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Nele feature of the hearing instruments.
    /// </summary>
    public interface INeleExtension : IExtension
    {
    }
}
