/*
 * String keys for signalled call values. Hearing instrument connection state and battery level
 * each have separate Left and Right keys. All values are camel-case.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public static class SignallingKey
    {
        public static readonly string CallState = "callState";
        public static readonly string AudioMuted = "audioMuted";
        public static readonly string VideoMuted = "videoMuted";
        public static readonly string HiConnectionStateLeft = "hiConnectionStateLeft";
        public static readonly string HiConnectionStateRight = "hiConnectionStateRight";
        public static readonly string HiBatteryLevelLeft = "hiBatteryLevelLeft";
        public static readonly string HiBatteryLevelRight = "hiBatteryLevelRight";
    }
}
