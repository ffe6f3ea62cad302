/*
 * Hearing instrument pairing kinds; only TelecareBle (1) turns on the BLE handling in
 * VideoCallBleService.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public enum PairingType
    {
        Other = 0,
        TelecareBle = 1
    }
}
