// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Event data of an acoustic address change.
    /// </summary>
    public class AcousticAddressChangedArgs : EventArgs
    {
    }
}
