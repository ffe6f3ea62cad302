/*
 * Immutable pair of pairing type and side that VideoCallBleService reads during setup to decide
 * whether, and for which sides, to track BLE.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public class VideoCallBleModel
    {
        public PairingType PairingType { get; }
        public SideType SideType { get; }

        public VideoCallBleModel(PairingType pairingType, SideType sideType)
        {
            this.PairingType = pairingType;
            this.SideType = sideType;
        }
    }
}
