namespace Component.HaDataProvider.Utils
{
    /// <summary>
    /// Deep link and store links used to open or install the partner app.
    /// </summary>
    public static class HaDataProviderConstants
    {
        /// <summary>
        /// This is the deep link url.
        /// </summary>
        public static readonly string HearingCoachDeepLink = @"fenroren://open_coach?source=fenrorenremote";

        /// <summary>
        /// Hear.com android app url
        /// </summary>
        public static readonly string FenroRenAndroidAppUrl = @"https://play.google.com/store/apps/details?id=com.hear.hearo&hl=en_IN&gl=US";

        /// <summary>
        /// Hear.com ios app url
        /// </summary>
        public static readonly string FenroRenIosAppUrl = @"https://apps.apple.com/us/app/the-official-hear-com-app/id1363063821";
    }
}
