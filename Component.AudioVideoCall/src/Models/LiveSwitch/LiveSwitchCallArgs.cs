/*
 * LiveSwitch call arguments: the base call fields plus application id, gateway URL and token.
 */
using Component.AudioVideoCall.Core.Models;

namespace Component.AudioVideoCall.Models.LiveSwitch
{
    public class LiveSwitchCallArgs : CallArgs
    {
        public LiveSwitchCallArgs() { }

        /// <summary>
        /// Copies only the base fields through CallArgs, so ApplicationId, GatewayUrl and Token
        /// start as null.
        /// </summary>
        public LiveSwitchCallArgs(CallArgs callArgs) : base(callArgs)
        {

        }

        public string ApplicationId { get; set; }
        public Uri GatewayUrl { get; set; }
        public string Token { get; set; }
    }
}
