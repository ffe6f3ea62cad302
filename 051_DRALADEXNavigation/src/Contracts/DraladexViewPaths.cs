namespace DRALADEX.Navigation.Contracts
{
    /// <summary>
    /// Navigation paths of the app's own pages.
    /// </summary>
    public static class DraladexViewPaths
    {
        /// <summary>
        /// The hearing-aid settings list of the sidebar.
        /// </summary>
        public static readonly string HearingAidSettingsPage = "/draladex/hearingaidsettings";
    }
}
