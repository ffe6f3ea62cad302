using Component.Contracts.Models;

namespace Component.Contracts.Extensions
{
    /// <summary>
    /// Questions about a pairing type.
    /// </summary>
    public static class PairingTypeExtensions
    {
        /// <summary>
        /// Whether the hearing aids were paired over Bluetooth LE.
        /// </summary>
        public static bool IsBlePairingType(this PairingType pairingType) => pairingType == PairingType.Ble;
    }
}
