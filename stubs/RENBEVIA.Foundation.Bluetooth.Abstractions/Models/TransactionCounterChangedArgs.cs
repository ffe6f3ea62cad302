// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Event data of a FAPI transaction counter change.
    /// </summary>
    public class TransactionCounterChangedArgs : EventArgs
    {
    }
}
