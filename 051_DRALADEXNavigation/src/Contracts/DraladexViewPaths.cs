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

        /// <summary>
        /// The debug page switching and configuring the fake hearing aids.
        /// </summary>
        public static readonly string FakeHearingAidsPage = "/draladex/fakehearingaids";

        /// <summary>
        /// The debug page controlling the fake hearing aids' streaming.
        /// </summary>
        public static readonly string FakeStreamingPage = "/draladex/fakestreaming";
    }
}
