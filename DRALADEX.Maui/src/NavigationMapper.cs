/*
 * Builds the app's fixed table of view-model types paired with the page types that display them,
 * and hands the whole table to the injected view-resolution service in one call. The service
 * arrives through the primary constructor and is kept in a single readonly field, which is the
 * class's only state. Nothing is registered when the object is built: the pairs reach the service
 * only when InitializeAppNavigation runs. Each run builds a new set from scratch and passes it
 * again, so every registration made here goes through that single method and that single call.
 */
using DRALADEX.Navigation.Services;

namespace DRALADEX.Maui;

/// <summary>
/// The service parameter is captured once by the primary constructor and copied into the field
/// below. The methods read only that field, so the registration target is fixed for the life of the
/// object and cannot be swapped afterwards.
/// </summary>
public class NavigationMapper(IResolveViewForViewModelService resolveViewForViewModelService)
{
    /// <summary>
    /// Assigned exactly once from the constructor parameter and marked readonly, so
    /// InitializeAppNavigation always talks to the same service instance. The class keeps no other
    /// fields, so the mapping table lives only in the local variable while the method runs.
    /// </summary>
    private readonly IResolveViewForViewModelService _resolveViewForViewModelService = resolveViewForViewModelService;

    /// <summary>
    /// Takes no input and returns nothing. It first fills a local set with every pair, then makes a
    /// single AddMappings call, so the service sees the complete table at once rather than entry by
    /// entry. Calling it again rebuilds an identical set and passes it over a second time. What a
    /// repeated registration does is decided by AddMappings and not by this class.
    /// </summary>
    public void InitializeAppNavigation()
    {
        // Each entry calls FromTypes with the view-model type first and the page type second. For
        // example, the Home entry pairs HomeViewModel with HomePage, and reversing the two
        // arguments would register the page as if it were the view model. Every type is named with
        // typeof, so renaming or deleting one of these classes breaks the build here instead of
        // failing later at navigation time. The types come from several namespaces, including
        // Core.ViewModels, Core.DebugPages, Sidebar.Viewmodels and Views. The grouping comments
        // only order the entries for reading. Because the table is a HashSet, an entry is dropped
        // only when NavigationMapping's own Equals and GetHashCode report it equal to one already
        // present.
        var mappings = new HashSet<Utils.NavigationMapping<Type, Type>>
        {
            // Debug
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.DebugPages.ViewModels.DebugViewModel), typeof(Core.DebugPages.Views.DebugPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.DAEvents.DebugEventsViewModel), typeof(Core.Views.DAEvents.EventDebugPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Utilities.EnvironmentSwitchDebugViewModel), typeof(Core.Views.Utilities.EnvironmentSwitchDebugPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Utilities.LogGeneratorDebugViewModel), typeof(Core.Views.Utilities.LogGeneratorDebugPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.DebugPages.ViewModels.LogViewModel), typeof(Core.DebugPages.Views.LogPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.DebugPages.ViewModels.FakeHearingAidsViewModel), typeof(Core.DebugPages.Views.FakeHearingAidsPage)),
            // Setup
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.PairingSetup.SetupSelectionViewModel), typeof(Core.Views.PairingSetup.SetupSelectionPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Setup.AccessCodePageViewModel), typeof(Core.Views.Setup.AccessCodePage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Setup.ManualBrandSelectionViewModel), typeof(Core.Views.Setup.ManualBrandSelectionPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.PairingSetup.QRCode.QRCodeScanningViewModel), typeof(Core.Views.PairingSetup.QRCode.QRCodeScanningPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.PairingSetup.QRCode.QRCodeScanFailureViewModel), typeof(Core.Views.PairingSetup.QRCode.QRCodeScanFailurePage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.PairingSetup.QRCode.QRCodeScanSuccessViewModel), typeof(Core.Views.PairingSetup.QRCode.QRCodeScanSuccessPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.PairingSetup.BLE.BlePairingViewModel), typeof(Core.Views.PairingSetup.BLE.BLEPairingPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.PairingSetup.BLE.BLEPairingFailedViewModel), typeof(Core.Views.PairingSetup.BLE.BLEPairingFailedPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.PairingSetup.BLE.BLENotPairedViewModel), typeof(Core.Views.PairingSetup.BLE.BLENotPairedPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.PairingSetup.BLE.BLEInstructionsPageViewModel), typeof(Core.Views.PairingSetup.BLE.BLEInstructionsPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.PairingSetup.BLE.DiscoveredDevicesPageViewModel), typeof(Core.Views.PairingSetup.BLE.DiscoveredDevicesPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.PairingSetup.Acoustic.HiCategorySelectionViewModel), typeof(Core.Views.PairingSetup.Acoustic.HICategorySelectionPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.PairingSetup.Acoustic.AcousticConnectionInstructionViewModel), typeof(Core.Views.PairingSetup.Acoustic.AcousticConnectionInstructionPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.PairingSetup.Acoustic.AcousticConnectionConfirmationViewModel), typeof(Core.Views.PairingSetup.Acoustic.AcousticConnectionConfirmationPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.ProgramSetup.ProgramSelectorViewModel), typeof(Core.Views.ProgramSetup.ProgramSelectorPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.ProgramSetup.UniversalTinnitusConfigurationViewModel), typeof(Core.Views.ProgramSetup.UniversalTinnitusConfigurationPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.ProgramSetup.ProgramConfigurationViewModel), typeof(Core.Views.ProgramSetup.ProgramConfigurationPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.ProgramSetup.TinnitusConfigurationViewModel), typeof(Core.Views.ProgramSetup.TinnitusConfigurationPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.ProgramSetup.DirectionalHearingConfigurationViewModel), typeof(Core.Views.ProgramSetup.DirectionalHearingConfigurationPage)),
            // Home
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Home.HomeViewModel), typeof(Views.Home.HomePage)),
            // Settings
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Settings.SettingsViewModel), typeof(Core.Views.Settings.SettingsPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Setup.HearingAidSettingsPageViewModel), typeof(Core.Views.Setup.HearingAidSettingsPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Settings.AppSettings.AppSettingsPageViewModel), typeof(Core.Views.Settings.AppSettings.AppSettingsPage)),
            // Help
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Help.HelpViewModel), typeof(Core.Views.Help.HelpPage)),
            // Imprint
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Settings.Version.VersionsPageViewModel), typeof(Core.Views.Settings.Version.VersionsPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Imprint.ImprintPageViewModel), typeof(Core.Views.Imprint.ImprintPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Imprint.LegalNoticePageViewModel), typeof(Core.Views.Imprint.LegalNoticePage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Imprint.AppInfoPageViewModel), typeof(Core.Views.Imprint.AppInfoPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Imprint.PersonalDataPageViewModel), typeof(Core.Views.Imprint.PersonalDataPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Sidebar.Viewmodels.LowBatteryIntervalViewModel),typeof(Core.Views.LowBatteryIntervals.LowBatteryInterval)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Sidebar.Viewmodels.PowerOnDelayViewModel),typeof(Core.Views.PowerOnDelays.PowerOnDelays)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Sidebar.Viewmodels.HandsFreeViewModel),typeof(Core.Views.HandsFree.HandsFreePage)),

            // Brand Welcome
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Setup.BrandWelcomeViewModel), typeof(Core.Views.Setup.BrandWelcomePage)),

            // Da Debug
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.DataSender.DataSenderDebugPageViewModel), typeof(Core.Views.DataSender.DataSenderDebugPage)),

            // LogSwitch
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Logs.LogSwitchPageViewModel), typeof(Core.Views.Logs.LogSwitchPage)),
            // TC8.1 User does not consent for the processing of personal data (consent withdrawn)
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Imprint.TelecareConsentPersonalDataViewModel), typeof(Core.Views.Imprint.TelecareConsentPersonalDataPage)),
            // Permission
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Permission.PermissionViewModel), typeof(Core.Views.Permission.PermissionPage)),
            //Health
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.ActiveHealth.ActiveHealthViewModel), typeof(Views.ActiveHealth.ActiveHealthPage)),
            //AudioStreamUsage
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.AudioStreamUsage.AudioStreamUsageViewModel), typeof(Core.Views.AudioStreamUsage.AudioStreamUsage)),

            // MetaInformation
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.MetaInformation.LoadedAssembliesViewModel), typeof(Core.Views.MetaInformation.LoadedAssembliesPage)),

            // CallControl
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Sidebar.Viewmodels.CallControlViewModel), typeof(Core.Views.CallControl.CallControlPage)),

            // Wellbeing Settings
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Settings.Wellbeing.WellbeingSettingsPageViewModel), typeof(Core.Views.Settings.Wellbeing.WellbeingSettingsPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Settings.Wellbeing.MeasurementUnitSelectionPageViewModel), typeof(Core.Views.Settings.Wellbeing.MeasurementUnitSelectionPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Utilities.ForegroundServiceControlViewModel), typeof(Core.Views.Utilities.ForegroundServiceControlPage)),

            // Rate the app
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.RateTheApp.UserRatingRequestDebugViewModel), typeof(Core.Views.RateTheApp.UserRatingRequestDebugPage)),

            // Data collection page
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.Utilities.DataCollectionDebugPageViewModel), typeof(Core.Views.Utilities.DataCollectionDebugPage)),

            // WB data debug page
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.ActiveHealth.WellbeingDataDebugViewModel), typeof(Core.Views.ActiveHealth.WellbeingDataDebugView)),

            // TvSoundUnpairing
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Sidebar.Viewmodels.TvSoundUnpairingViewModel), typeof(Views.TvSoundUnpairingPage)),
            
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.FirmwareUpdateNotification.ViewModels.FirmwareUpdateNotificationDebugViewModel), typeof(Core.Views.FirmwareUpdateNotification.FirmwareUpdateNotificationDebugPage)),

            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ViewModels.PairingSetup.ConnectionSuccessViewModel), typeof(Core.Views.PairingSetup.ConnectionSuccessPage)),
            Utils.NavigationMapping<Type, Type>.FromTypes(typeof(Core.ReadOutDataLogging.ViewModels.DataLoggingReadoutDebugViewModel), typeof(Core.Views.ReadOutDataLogging.DataLoggingReadoutDebugPage)),
        };

        // Runs only after the collection initializer has added every entry, so the service
        // receives the full set in one call. A page left out of the initializer is never
        // registered by this class, and nothing else here adds pairs later.
        _resolveViewForViewModelService.AddMappings(mappings);
    }
}
