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
    
        public static readonly string AccessCodePage = "/rtapp/AccessCodePage";

        public static readonly string AcousticConnectionConfirmationPage = "/rtapp/AcousticConnectionConfirmationPage";

        public static readonly string AcousticConnectionInstructionPage = "/rtapp/AcousticConnectionInstructionPage";

        public static readonly string ActivateStreamingInformationPage = "/rtapp/ActivateStreamingInformationPage";

        public static readonly string ActiveHealthPage = "/rtapp/ActiveHealthPage";

        public static readonly string AppInfoPage = "/rtapp/AppInfoPage";

        public static readonly string AppSettingsPage = "/rtapp/AppSettingsPage";

        public static readonly string AudioStreamUsage = "/rtapp/AudioStreamUsage";

        public static readonly string BLEInstructionsPage = "/rtapp/BLEInstructionsPage";

        public static readonly string BLENotPairedPage = "/rtapp/BLENotPairedPage";

        public static readonly string BLEPairingFailedPage = "/rtapp/BLEPairingFailedPage";

        public static readonly string BLEPairingPage = "/rtapp/BLEPairingPage";

        public static readonly string BrandWelcomePage = "/rtapp/BrandWelcomePage";

        public static readonly string CallControlPage = "/rtapp/CallControlPage";

        public static readonly string ConnectionSuccessPage = "/rtapp/ConnectionSuccessPage";

        public static readonly string ControlCenterPopup = "/rtapp/ControlCenterPopup";

        public static readonly string DataCollectionDebugPage = "/rtapp/DataCollectionDebugPage";

        public static readonly string DataLoggingReadoutDebugPage = "/rtapp/DataLoggingReadoutDebugPage";

        public static readonly string DataSenderDebugPage = "/rtapp/DataSenderDebugPage";

        public static readonly string DebugPage = "/rtapp/DebugPage";

        public static readonly string DirectRemoteFittingPage = "/rtapp/DirectRemoteFittingPage";

        public static readonly string DirectionalHearingConfigurationPage = "/rtapp/DirectionalHearingConfigurationPage";

        public static readonly string DiscoveredDevicesPage = "/rtapp/DiscoveredDevicesPage";

        public static readonly string EnvironmentSwitchDebugPage = "/rtapp/EnvironmentSwitchDebugPage";

        public static readonly string EventDebugPage = "/rtapp/EventDebugPage";

        public static readonly string FirmwareUpdateNotificationDebugPage = "/rtapp/FirmwareUpdateNotificationDebugPage";

        public static readonly string FirmwareUpdateNotificationScreen = "/rtapp/FirmwareUpdateNotificationScreen";

        public static readonly string ForegroundServiceControlPage = "/rtapp/ForegroundServiceControlPage";

        public static readonly string HICategorySelectionPage = "/rtapp/HICategorySelectionPage";

        public static readonly string HandsFreePage = "/rtapp/HandsFreePage";

        public static readonly string HearingAsServiceDebugPage = "/rtapp/HearingAsServiceDebugPage";

        public static readonly string HelpPage = "/rtapp/HelpPage";

        public static readonly string HomePage = "/rtapp/HomePage";

        public static readonly string ImprintPage = "/rtapp/ImprintPage";

        public static readonly string LegalNoticePage = "/rtapp/LegalNoticePage";

        public static readonly string LoadedAssembliesPage = "/rtapp/LoadedAssembliesPage";

        public static readonly string LogGeneratorDebugPage = "/rtapp/LogGeneratorDebugPage";

        public static readonly string LogPage = "/rtapp/LogPage";

        public static readonly string LogSwitchPage = "/rtapp/LogSwitchPage";

        public static readonly string LowBatteryInterval = "/rtapp/LowBatteryInterval";

        public static readonly string ManualBrandSelectionPage = "/rtapp/ManualBrandSelectionPage";

        public static readonly string MeasurementUnitSelectionPage = "/rtapp/MeasurementUnitSelectionPage";

        public static readonly string PermissionPage = "/rtapp/PermissionPage";

        public static readonly string PersonalDataPage = "/rtapp/PersonalDataPage";

        public static readonly string PowerOnDelays = "/rtapp/PowerOnDelays";

        public static readonly string ProgramConfigurationPage = "/rtapp/ProgramConfigurationPage";

        public static readonly string ProgramSelectorPage = "/rtapp/ProgramSelectorPage";

        public static readonly string PushNotificationDebugPage = "/rtapp/PushNotificationDebugPage";

        public static readonly string QRCodeScanFailurePage = "/rtapp/QRCodeScanFailurePage";

        public static readonly string QRCodeScanSuccessPage = "/rtapp/QRCodeScanSuccessPage";

        public static readonly string QRCodeScanningPage = "/rtapp/QRCodeScanningPage";

        public static readonly string SettingsPage = "/rtapp/SettingsPage";

        public static readonly string SetupSelectionPage = "/rtapp/SetupSelectionPage";

        public static readonly string TelecareConsentPersonalDataPage = "/rtapp/TelecareConsentPersonalDataPage";

        public static readonly string TinnitusConfigurationPage = "/rtapp/TinnitusConfigurationPage";

        public static readonly string TvSoundUnpairingPage = "/rtapp/TvSoundUnpairingPage";

        public static readonly string UniversalTinnitusConfigurationPage = "/rtapp/UniversalTinnitusConfigurationPage";

        public static readonly string UserRatingRequestDebugPage = "/rtapp/UserRatingRequestDebugPage";

        public static readonly string VersionsPage = "/rtapp/VersionsPage";

        public static readonly string VideoCallDebugPage = "/rtapp/VideoCallDebugPage";

        public static readonly string WellbeingDataDebugView = "/rtapp/WellbeingDataDebugView";

        public static readonly string WellbeingSettingsPage = "/rtapp/WellbeingSettingsPage";
    }
}
