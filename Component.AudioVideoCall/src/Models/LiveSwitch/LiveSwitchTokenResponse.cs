/*
 * Token response; only registerToken is read from the JSON.
 */
using Newtonsoft.Json;

namespace Component.AudioVideoCall.Models.LiveSwitch
{
    public class LiveSwitchTokenResponse
    {
        [JsonProperty("registerToken")]
        public string RegisterToken { get; set; }
    }
}
