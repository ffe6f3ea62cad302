namespace Component.HaDataProvider.Utils
{
    /// <summary>
    /// Localization keys, not display text; the text is looked up through the localization service.
    /// </summary>
    public static class MessageKeys
    {
        /// <summary>
        /// Message for internet off
        /// </summary>
        public static readonly string InternetOff = "Ha_Data_Provider_Error_Banner_Internet_Error_Text";

        /// <summary>
        /// Message for bluetooth off
        /// </summary>
        public static readonly string BluetoothOff = "Ha_Data_Provider_Error_Banner_Bluetooth_Error_Text";

        /// <summary>
        /// Message for consent sync failure
        /// </summary>
        public static readonly string ConsentSyncFailed = "Ha_Data_Provider_Share_Consent_Failed";

        /// <summary>
        /// Message for share wearing time info on
        /// </summary>
        public static readonly string ShareWearingTimeInfoOn = "Ha_Data_Provider_Share_Wearing_Time_Info_On";

        /// <summary>
        /// Message for share wearing time info off
        /// </summary>
        public static readonly string ShareWearingTimeInfoOff = "Ha_Data_Provider_Share_Wearing_Time_Info_Off";

        /// <summary>
        /// Message for share wearing time off
        /// </summary>
        public static readonly string ShareWearingTimeOffMessage = "Ha_Data_Provider_Data_Sharing_Off_Message";

        /// <summary>
        /// Message for share wearing time thank you message
        /// </summary>
        public static readonly string ShareWearingTimeThankYouMessage = "Ha_Data_Provider_Data_Sharing_Thank_You_Message";
    }
}
