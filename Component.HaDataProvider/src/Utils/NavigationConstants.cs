namespace Component.HaDataProvider.Utils
{
    /// <summary>
    /// Constants for storing navigation paths that are used within the hadata component
    /// </summary>
    public static class NavigationConstants
    {
        /// <summary>
        /// This is a navigation constant for Hear.Com wearing time consent page
        /// </summary>
        public static readonly string FenroRenWearingTimeConsentPage = "/HaDataProvider/FenroRen/WearingTimeConsent";

        /// <summary>
        /// This is a navigation constant for Hear.Com wearing time confirmation popup
        /// </summary>
        public static readonly string FenroRenWearingTimeConfirmationPopup = "/ConfirmationPopup";

        /// <summary>
        /// This is a navigation constant for hear.com data sync
        /// </summary>
        public static readonly string DataSyncPage = "/HaDataProvider/FenroRen/WearingTimeDataSync";
    }
}
