// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// A feature of a hearing system, reached through IHearingSystem.GetExtension.
    /// </summary>
    public interface IExtension
    {
    }
}
