// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// A hearing system reached over Bluetooth.
    /// </summary>
    public interface IHearingSystem
    {
    }
}
