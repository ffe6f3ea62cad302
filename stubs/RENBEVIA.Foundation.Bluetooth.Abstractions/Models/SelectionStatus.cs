// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Whether a hearing system is selected.
    /// </summary>
    public enum SelectionStatus
    {
        NotSelected,
        Selected
    }
}
