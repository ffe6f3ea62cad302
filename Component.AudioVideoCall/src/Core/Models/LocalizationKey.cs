/*
 * Holds the string keys that name localized texts. They are grouped into dialog buttons, the app
 * name, hearing instrument sides, push messages, remote fitting alerts and setup permission
 * prompts.
 */
namespace Component.AudioVideoCall.Core.Models
{
    /// <summary>
    /// Contains keys being used between the partner app and connexx library for LiveSwitch or iceLink for localization works.
    /// </summary>
    public class LocalizationKey
    {
        /// <summary>
        /// Protected, so the class cannot be created directly but can still be subclassed.
        /// </summary>
        protected LocalizationKey() { }

        /// <summary>
        /// The string value, not the field name, is the key that is looked up: Accept resolves the
        /// entry TitleAccept, so changing a value requires the matching entry to change as well.
        /// The fields are static readonly rather than const, so other assemblies read the values at
        /// run time instead of compiling them in.
        /// </summary>
        public static readonly string Accept = "TitleAccept";
        public static readonly string Decline = "TitleDecline";
        public static readonly string Ok = "Ok";
        public static readonly string Cancel = "Cancel";

        public static readonly string AppName = "AppName";

        /// <summary>
        /// Left and Right reuse keys from a Bluetooth page, so those same texts appear here.
        /// </summary>
        public static readonly string Left = "AndroidBluetoothPage_LeftHi";
        public static readonly string Right = "AndroidBluetoothPage_RightHi";

        public static readonly string VideoCall_PushMessage = "VideoCallPushMessage";
        public static readonly string AudioCall_PushMessage = "CallPushMessage";

        /// <summary>
        /// Values in this group mix spellings and casing, such as videocall_remote_ongoing_fitting
        /// and Videocall_TryingToReconnect. Keep them exactly as written, because lookups use the
        /// exact string.
        /// </summary>
        public static readonly string RemoteFitting_OnGoing = "videocall_remote_ongoing_fitting";
        public static readonly string RemoteFitting_TryingToReconnect = "Videocall_TryingToReconnect";
        public static readonly string RemoteFitting_ReconnectFailed_NoInternet_Title = "RemoteFitting_ReconnectFailed_NoInternet_Title";
        public static readonly string RemoteFitting_ReconnectFailed_NoInternet_Message = "RemoteFitting_ReconnectFailed_NoInternet_Message";
        public static readonly string RemoteFitting_BatteryLow_Title = "RemoteFitting_BatteryLow_Title";
        public static readonly string RemoteFitting_BatteryLow_Message = "RemoteFitting_BatteryLow_Message";
        public static readonly string RemoteFitting_InternetConnection_Title = "RemoteFitting_InternetConnection_Title";
        public static readonly string RemoteFitting_InternetConnection_Message = "RemoteFitting_InternetConnection_Message";

        public static readonly string RemoteFitting_Complete_Popup_Title = "RemoteFitting_Complete_Popup_Title";
        public static readonly string RemoteFitting_Complete_Popup_Message = "RemoteFitting_Complete_Popup_Message";

        /// <summary>
        /// Title and Message keys come in pairs for the camera, microphone and phone state prompts.
        /// </summary>
        public static readonly string SetupSelection_Camera_Title = "SetupSelection_Camera_Title";
        public static readonly string SetupSelection_Camera_Message = "SetupSelection_Camera_Message";
        public static readonly string SetupSelection_Microphone_Title = "SetupSelection_Microphone_Title";
        public static readonly string SetupSelection_Microphone_Message = "SetupSelection_Microphone_Message";
        public static readonly string SetupSelection_PhoneState_Title = "SetupSelection_PhoneState_Title";
        public static readonly string SetupSelection_PhoneState_Message = "SetupSelection_PhoneState_Message";
    }
}
