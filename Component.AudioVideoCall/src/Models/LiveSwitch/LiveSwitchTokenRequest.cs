/*
 * Token request body for LiveSwitch, serialized with the camel-case keys clientId, channelId,
 * deviceId and userId.
 */
using Newtonsoft.Json;

namespace Component.AudioVideoCall.Models.LiveSwitch
{
    public class LiveSwitchTokenRequest
    {
        [JsonProperty("clientId")]
        public string ClientId { get; set; }
        [JsonProperty("channelId")]
        public string ChannelId { get; set; }
        [JsonProperty("deviceId")]
        public string DeviceId { get; set; }
        [JsonProperty("userId")]
        public string UserId { get; set; }
        
    }
}
