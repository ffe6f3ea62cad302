/*
 * LiveSwitch application id and gateway URL, mapped from camel-case JSON keys.
 */
using Newtonsoft.Json;
using System.Text;

namespace Component.AudioVideoCall.Models.LiveSwitch
{
    public class LiveSwitchVoipConfiguration
    {
        [JsonProperty("applicationId")]
        public string ApplicationId { get; set; }

        [JsonProperty("gatewayUrl")]
        public Uri GatewayUrl { get; set; }
        /// <summary>
        /// Each field goes on its own line followed by Environment.NewLine. A null ApplicationId or
        /// GatewayUrl prints as an empty value after its label.
        /// </summary>
        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"ApplicationId : {ApplicationId}");
            stringBuilder.Append(Environment.NewLine);

            stringBuilder.Append($"GatewayUrl : {GatewayUrl}");
            stringBuilder.Append(Environment.NewLine);

            return stringBuilder.ToString();
        }
    }
}
