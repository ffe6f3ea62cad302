/*
 * Builds the app's dependency injection container and runs the startup sequence that fills it and
 * then configures the services it holds. Init creates a DryIoc container in which a later
 * registration of a service replaces an earlier one, and stores it in App.Container. Run
 * registers, in a fixed order, the abstract hooks that subclasses supply, the component startups,
 * one batch of Microsoft-style registrations copied in by Populate, and further registrations made
 * through a locator adapter over the same container. Run also points BasicLocator.CurrentBasic at
 * that adapter, and static helpers such as database migration and navigation setup reach the
 * container through it. After registration, Run resolves services to set up routes, logging, the
 * version migration, branding, the developer menu, digital assistant handlers, the volume check
 * and token providers, so moving a call changes which implementation is used.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Apps.Component.DataCollection;
using Component.AudioVideoCall.Services.ApplicationContext;
using Component.AudioVideoCall.Services.Utilities;
using Component.AudioVideoCall.Services.VideoCall;
using Component.Branding.Abstractions.Enums;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;
using Component.CloudProMobile.CloudProgrammer.Contracts;
using Component.Contracts;
using Component.Contracts.Models;
using Component.DigitalAssistant.Abstractions.Interfaces;
using Component.DigitalAssistant.Chat;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.ViewModel.EvvidorAssist;
using Component.DigitalAssistant.ViewModel.BriviviaAssistant;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidConnection.Services;
using Component.RemoteControl.Contracts;
using Component.Telecare.Chat.Services.Interfaces;
using Component.Telecare.Connection;
using Component.Telecare.Connection.Contracts;
using Component.Telecare.Connection.MAUI.Views;
using Component.Telecare.DailySatisfaction.Services.Interfaces;
using DryIoc;
using DryIoc.Microsoft.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using DRALADEX.Core;
using DRALADEX.Core.Adapters;
using DRALADEX.Core.Components.Contracts.Services;
using DRALADEX.Core.Components.Logging;
using DRALADEX.Core.Components.RemoteControl;
using DRALADEX.Core.Components.Simulation;
using DRALADEX.Core.DataSender;
using DRALADEX.Core.DataSender.Contracts;
using DRALADEX.Core.DebugPages.Contracts;
using DRALADEX.Core.DebugPages.Models;
using DRALADEX.Core.DebugPages.Services;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Core.Helpers;
using DRALADEX.Core.Interfaces.Views.Utilities;
using DRALADEX.Core.Interfaces.ViewModels.PairingSetup.Telecare;
using DRALADEX.Core.LogCorrelation;
using DRALADEX.Core.ReadOutDataLogging.ViewModels;
using DRALADEX.Core.Services;
using DRALADEX.Core.Services.ActivitiyIndicatorFactory;
using DRALADEX.Core.Services.ApplicationContext;
using DRALADEX.Core.Services.AppRating;
using DRALADEX.Core.Services.AuthenticationProvider;
using DRALADEX.Core.Services.Backend;
using DRALADEX.Core.Services.Bootstrapper;
using DRALADEX.Core.Services.BluetoothLE;
using DRALADEX.Core.Services.Branding;
using DRALADEX.Core.Services.ConsentActivationProvider;
using DRALADEX.Core.Services.DataAnalytics;
using DRALADEX.Core.Services.DBManager;
using DRALADEX.Core.Services.DBManager.FoundationDB;
using DRALADEX.Core.Services.DBManager.FoundationDB.ConfigFileDB;
using DRALADEX.Core.Services.DBManager.FoundationDB.DeviceInformationDB;
using DRALADEX.Core.Services.DBManager.FoundationDB.FitBitForHearingDB;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using DRALADEX.Core.Services.DBManager.FoundationDB.LoggingDB;
using DRALADEX.Core.Services.DBManager.FoundationDB.ProgramDB;
using DRALADEX.Core.Services.DBManager.Migration;
using DRALADEX.Core.Services.DBUpdate;
using DRALADEX.Core.Services.FeatureManager;
using DRALADEX.Core.Services.FitPacketTracking;
using DRALADEX.Core.Services.ForegroundService;
using DRALADEX.Core.Services.GenericPageProvider;
using DRALADEX.Core.Services.HearingSystem;
using DRALADEX.Core.Services.InternalDataCollection;
using DRALADEX.Core.Services.Localization;
using DRALADEX.Core.Services.Managers;
using DRALADEX.Core.Services.MetaInformation;
using DRALADEX.Core.Services.Notifications;
using DRALADEX.Core.Services.PairingManager;
using DRALADEX.Core.Services.PairingManager.DisplayDiscoveryResult;
using DRALADEX.Core.Services.Permission;
using DRALADEX.Core.Services.Prepare;
using DRALADEX.Core.Services.ProgramManager;
using DRALADEX.Core.Services.RemoteFitting;
using DRALADEX.Core.Services.Repositories;
using DRALADEX.Core.Services.Repositories.Local;
using DRALADEX.Core.Services.Repositories.Remote;
using DRALADEX.Core.Services.SendLogs;
using DRALADEX.Core.Services.TableOperations;
using DRALADEX.Core.Services.Telecare;
using DRALADEX.Core.Services.Telecare.Connection;
using DRALADEX.Core.Services.Telecare.Connection.Interfaces;
using DRALADEX.Core.Services.Telecare.Interfaces;
using DRALADEX.Core.Services.Toolbar;
using DRALADEX.Core.Services.Tracking;
using DRALADEX.Core.Services.Utilities;
using DRALADEX.Core.Services.VideoCall;
using DRALADEX.Core.Services.WearingTime;
using DRALADEX.Core.Services.WearingTime.HIOperationTime;
using DRALADEX.Core.ViewModels.ActiveHealth;
using DRALADEX.Core.ViewModels.AudioStreamUsage;
using DRALADEX.Core.ViewModels.ControlCenter;
using DRALADEX.Core.ViewModels.DAEvents;
using DRALADEX.Core.ViewModels.DataSender;
using DRALADEX.Core.ViewModels.DirectRemoteFitting;
using DRALADEX.Core.ViewModels.Help;
using DRALADEX.Core.ViewModels.Home;
using DRALADEX.Core.ViewModels.Imprint;
using DRALADEX.Core.ViewModels.Logs;
using DRALADEX.Core.ViewModels.MetaInformation;
using DRALADEX.Core.ViewModels.Permission;
using DRALADEX.Core.ViewModels.PairingSetup;
using DRALADEX.Core.ViewModels.PairingSetup.Acoustic;
using DRALADEX.Core.ViewModels.PairingSetup.BLE;
using DRALADEX.Core.ViewModels.PairingSetup.QRCode;
using DRALADEX.Core.ViewModels.PairingSetup.Telecare;
using DRALADEX.Core.ViewModels.ProgramSetup;
using DRALADEX.Core.ViewModels.RateTheApp;
using DRALADEX.Core.ViewModels.Settings;
using DRALADEX.Core.ViewModels.Settings.AppSettings;
using DRALADEX.Core.ViewModels.Settings.Version;
using DRALADEX.Core.ViewModels.Settings.Wellbeing;
using DRALADEX.Core.ViewModels.Setup;
using DRALADEX.Core.ViewModels.Toolbar;
using DRALADEX.Core.ViewModels.UserSatisfactionPopup;
using DRALADEX.Core.ViewModels.Utilities;
using DRALADEX.Core.ViewModels.Widgets;
using DRALADEX.Core.Views.ActiveHealth;
using DRALADEX.Core.Views.AudioStreamUsage;
using DRALADEX.Core.Views.CallControl;
using DRALADEX.Core.Views.ControlCenter;
using DRALADEX.Core.Views.DAEvents;
using DRALADEX.Core.Views.DataSender;
using DRALADEX.Core.Views.DirectRemoteFitting;
using DRALADEX.Core.Views.FirmwareUpdateNotification;
using DRALADEX.Core.Views.Help;
using DRALADEX.Core.Views.HandsFree;
using DRALADEX.Core.Views.Imprint;
using DRALADEX.Core.Views.Logs;
using DRALADEX.Core.Views.LowBatteryIntervals;
using DRALADEX.Core.Views.MetaInformation;
using DRALADEX.Core.Views.Permission;
using DRALADEX.Core.Views.PairingSetup;
using DRALADEX.Core.Views.PairingSetup.Acoustic;
using DRALADEX.Core.Views.PairingSetup.BLE;
using DRALADEX.Core.Views.PairingSetup.QRCode;
using DRALADEX.Core.Views.PowerOnDelays;
using DRALADEX.Core.Views.ProgramSetup;
using DRALADEX.Core.Views.RateTheApp;
using DRALADEX.Core.Views.ReadOutDataLogging;
using DRALADEX.Core.Views.Settings;
using DRALADEX.Core.Views.Settings.AppSettings;
using DRALADEX.Core.Views.Settings.Version;
using DRALADEX.Core.Views.Settings.Wellbeing;
using DRALADEX.Core.Views.Setup;
using DRALADEX.Core.Views.Utilities;
using DRALADEX.DebugPages;
using DRALADEX.DebugPages.Contracts;
using DRALADEX.Maui.AppLink;
using DRALADEX.Maui.Components;
using DRALADEX.Maui.Views;
using DRALADEX.Maui.Views.ActiveHealth;
using DRALADEX.Maui.Views.Home;
using DRALADEX.Navigation.Contracts;
using DRALADEX.Navigation.MainDrawer;
using DRALADEX.Navigation.MVVM;
using DRALADEX.Navigation.Services;
using DRALADEX.Sidebar.FlightMode;
using DRALADEX.Sidebar.Glue;
using VideoCall.Ui.Views;
using VideoCall.Ui.ViewModels;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant;
using RENBEVIA.Foundation.Logger;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Locator.DryIoc;
using RENBEVIA.Foundation.QrCode;

namespace DRALADEX.Maui
{
    /// <summary>
    /// Subclasses provide the seven abstract hooks declared below, and callers create the container
    /// with Init and then call Run, which calls the hooks at fixed points. ExcludeFromCodeCoverage
    /// tells coverage tools to skip the whole class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class BootstrapperBase
    {
        /// <summary>
        /// Public and static, so the database file name can be read without a bootstrapper
        /// instance; readonly keeps it from being reassigned after type initialization.
        /// </summary>
        public static readonly string DatabaseFileName = "DRALADEX_DB.db";

        /// <summary>
        /// Called first in Run, before the component startups, so any service it registers can be
        /// replaced by a later registration of the same service type.
        /// </summary>
        protected abstract void RegisterNativeServices();

        /// <summary>
        /// Called after RegisterDatabase and the settings startup and before the on-initialized
        /// listeners, navigation setup and Log.Initialize, so it can rely on every registration
        /// made so far but runs before the logger has its channels.
        /// </summary>
        protected abstract void InitializeAppConfiguration();

        /// <summary>
        /// Called once from Run with the same DryIocLocatorAdapter as both arguments, right after
        /// IInitializationHelper is registered and before the acoustic and QR code registrations;
        /// registering IInitializationHelper here would replace the default binding.
        /// </summary>
        protected abstract void RegisterFoundationClasses(IBasicServiceCollection serviceCollection, IBasicLocator locator);

        /// <summary>
        /// Called from Run after the database migration, so the stored configuration already
        /// carries the current app version, and before the debug pages and digital assistant
        /// registrations.
        /// </summary>
        protected abstract void PerformBranding();

        /// <summary>
        /// Called inside ConfigureServices with the temporary ServiceCollection; its entries reach
        /// the container only when Populate runs, and the sidebar startup, which comes after it,
        /// can still replace them.
        /// </summary>
        protected abstract void RegisterPlatformSpecificClasses(IServiceCollection serviceCollection);

        /// <summary>
        /// Called through ConfigureFoundation, after RegisterFoundationClasses and before the QR
        /// code classes and ConfigureServices, with the adapter passed as both the collection and
        /// the locator.
        /// </summary>
        protected abstract void RegisterAcousticClasses(IBasicServiceCollection serviceCollection, IBasicLocator locator);

        /// <summary>
        /// Receives the adapter only as a service collection, not as a locator, and runs after
        /// ConfigureServices has populated the container and before the settings startup.
        /// </summary>
        protected abstract void RegisterDatabase(IBasicServiceCollection serviceCollection);

        /// <summary>
        /// Must run before Run, because Run reads App.Container and casts it to the DryIoc
        /// container type. A second call assigns a new container to App.Container, so registrations
        /// made on the earlier one are no longer reached through it.
        /// </summary>
        public void Init()
        {
            // The container rules apply to every later registration: a second registration of the
            // same service replaces the first instead of adding to it, so the last writer wins
            // across all Register* methods and the component startups. Transients that implement
            // IDisposable are accepted without an exception, and constructors are chosen by which
            // arguments can be resolved, so a type with several constructors gets the one the
            // container can satisfy.
            App.Container = new DryIoc.Container(rules =>
                    rules.WithoutThrowOnRegisteringDisposableTransient()
                        .WithDefaultIfAlreadyRegistered(IfAlreadyRegistered.Replace)
                        .With(FactoryMethod.ConstructorWithResolvableArguments))
                .WithDependencyInjectionAdapter();
        }

        /// <summary>
        /// Run assumes Init has already stored a DryIoc.Container in App.Container; the cast yields
        /// null otherwise and the first container call fails. The order of the steps below matters
        /// because later steps resolve services that earlier steps register.
        /// </summary>
        public void Run(IServiceCollection services)
        {
            var container = App.Container as DryIoc.Container;

            RegisterNativeServices();
            // Component registrations go in before the locator is built, so the app's own
            // registrations made afterwards replace any component defaults under the replace rule
            // set in Init.
            ComponentsStartup.Init(container, services);
            // The adapter is built over the same container, and from here on Run passes it as the
            // service collection and the locator to the hooks and component inits.
            var locatorAdapter = new DryIocLocatorAdapter(container);
            // From here on BasicLocator.CurrentBasic points at this adapter; static helpers such
            // as PerformDatabaseMigration and InitializeAppNavigation depend on it.
            BasicLocator.Initialize(locatorAdapter);
            // The callback removes itself on its first call, so it reacts to at most one
            // initialization pass.
            locatorAdapter.RegisterOnLocatorIsInitialized(LocatorInitialized);

            // A singleton, so the three startup calls made on it later in Run use one object; it
            // is registered before RegisterFoundationClasses, which under the replace rule could
            // bind a different implementation.
            locatorAdapter.RegisterSingleton<IInitializationHelper, InitializationHelper>();
            RegisterFoundationClasses(locatorAdapter, locatorAdapter);
            // Set before ConfigureFoundation and the service registrations so anything that reads
            // the flag while registering sees a defined value.
            RTAppData.IsAlphaBuild = false;
            // Runs the acoustic hook and then the QR code component on the adapter; both finish
            // before the view models and app services are populated.
            ConfigureFoundation(locatorAdapter);
            // The view models, views and app services are added here in one batch;
            // RegisterDatabase and the settings startup run after it and can therefore replace any
            // of these registrations.
            ConfigureServices(container);

            RegisterDatabase(locatorAdapter);
            // SettingsStartup receives the DryIoc container itself rather than the adapter, and
            // because it runs after the database hook its registrations win over that hook's for
            // any shared service type.
            DRALADEX.Core.Settings.Services.SettingsStartup.Init(container);
            InitializeAppConfiguration();

            // Listeners run only after every registration above is in place, so they may resolve
            // any of those services.
            foreach (var onInitializedListener in locatorAdapter.GetAllOnInitializedListener()) onInitializedListener.Invoke(locatorAdapter);

            // Navigation needs NavigationMapper and IViewRepository, which exist only after
            // ConfigureServices and the listeners have run.
            InitializeAppNavigation();

            // Initial registration of Transient dependency needed for the test 
            locatorAdapter.Register<IDiagnosticService, NullDiagnosticService>();

            // Resolved only after every registration, the listeners and navigation setup, so any
            // replacement of IInitializationHelper made by a hook is the one used here.
            var initializationHelper = locatorAdapter.Resolve<IInitializationHelper>();
            // Result blocks the startup thread until the log channel task completes; the logger
            // must be set up before encryption, environment selection and migration so their
            // output is captured.
            InitializeLogger(initializationHelper.GetLogChannel().Result);
            // Log encryption is set up after Log.Initialize has received the channels, so it works
            // on a logger that is already initialized.
            initializationHelper.InitializeLogEncryption();
            // The default environment is set once logging is ready and before migration, branding
            // and the services that the debug entries and token providers resolve later.
            initializationHelper.SetDefaultEnvironment();

            // Migration runs after the logger so failures are logged, and before branding and the
            // debug pages, which read persisted configuration.
            PerformDatabaseMigration();
            PerformBranding();

            // Needs the IServiceProvider exposed by the DryIoc adapter; the debug items resolve
            // their targets lazily when tapped.
            RegisterDebugPages(locatorAdapter.Resolve<IServiceProvider>());
            // The digital assistant registrations depend on the brand read from
            // IConfigurationManager, so they come after migration and branding.
            RegisterDigitalAssistantDependencies(locatorAdapter, locatorAdapter);

            // These three component inits and DigitalAssistantBase run after the brand-specific
            // IChatContentHandler has been registered, so that binding is already in place when
            // they start.
            RENBEVIA.Foundation.Bluetooth.HeadsetMode.HeadsetMode.Init(locatorAdapter);
            RENBEVIA.Foundation.Bluetooth.Wellbeing.Wellbeing.Init(locatorAdapter);
            DigitalAssistantBase.Init(locatorAdapter);

            // ISoundPlayManager must already be registered by the foundation or acoustic
            // registrations done earlier in Run.
            ConfigureVolumeCheck(locatorAdapter);
            // Must follow ConfigureServices, which registers IAuthenticationService and both
            // concrete token provider types that this step binds to scopes.
            RegisterAuthProvider(locatorAdapter);

            // The data collection component registers through the adapter here, after the token
            // providers have been bound.
            RegisterDataCollectionDependencies(locatorAdapter);
            // Resolves HttpClient from the container, so a hook or component startup has to supply
            // that registration; this class adds none.
            DataSender.UseHttpClient(locatorAdapter.Resolve<HttpClient>());

            // Requires the database registrations above; the entry cleanup runs once per startup.
            var logRepository = container.GetService<ILogRepository>();
            // ILogRepository is the singleton registered in RegisterAppClasses unless a later hook
            // or startup replaced it.
            logRepository.ClearOldEntries(1);

            // Registered as a decorator at the very end, so it wraps whatever IAppCenterTracker is
            // registered at this point instead of replacing it.
            container.Register<IAppCenterTracker, RegulatoryDataTrackingWrapper>(reuse: Reuse.Singleton, setup: Setup.Decorator);
        }

        /// <summary>
        /// Collects the Microsoft-style registrations into a separate ServiceCollection and copies
        /// them into DryIoc in one Populate call; the call order inside decides which registration
        /// wins when two target the same service.
        /// </summary>
        private void ConfigureServices(IContainer container)
        {
            // A new collection, separate from the services argument of Run; that argument goes
            // only to ComponentsStartup, while this one gathers the app's own registrations.
            var services = new ServiceCollection();

            // The data sender storage and validator are added first, so any later method in this
            // list that registers the same interfaces would replace them.
            RegisterDataSenderClasses(services);
            // View models come before views; both go into one collection, so the order of these
            // methods only matters where two of them add the same type.
            RegisterViewModels(services);
            RegisterViews(services);
            RegisterCloudProgrammerClasses(services);
            RegisterEssentials(services);
            // Adds the singleton IDebugViewItemService that RegisterDebugPages resolves later in
            // Run, together with the debug component's own services.
            RegisterDebugService(services);
            // The largest batch: persistence, navigation, hearing system, telecare and
            // authentication services; the platform hook and the sidebar startup still run after
            // it.
            RegisterAppClasses(services);
            // Platform-specific registrations come after the shared app classes so a platform can
            // replace a shared service.
            RegisterPlatformSpecificClasses(services);
            // Last in the batch, so a sidebar registration of a service already added above is the
            // one that reaches the container.
            RegisterSidebarService(services);

            // Nothing added to services reaches the container until this call.
            container.Populate(services);
        }

        /// <summary>
        /// Pages are transient so each navigation builds a fresh page; a page needs both this
        /// registration and a route in InitializeViewRepository to be reachable by path.
        /// </summary>
        private static void RegisterViews(IServiceCollection serviceCollection)
        {
            // DataLoggingReadoutDebugPage is also the last route added in
            // InitializeViewRepository, after the component debug pages.
            serviceCollection.AddTransient<DataLoggingReadoutDebugPage>();
            serviceCollection.AddTransient<DebugPage>();
            serviceCollection.AddTransient<EventDebugPage>();
            serviceCollection.AddTransient<EnvironmentSwitchDebugPage>();
            serviceCollection.AddTransient<LogGeneratorDebugPage>();
            // The route for this page is registered under
            // DraladexViewPaths.FirmwareUpdateNotificationScreen, a path whose name differs from
            // the class name.
            serviceCollection.AddTransient<FirmwareUpdateNotificationPage>();
            serviceCollection.AddTransient<LogPage>();
            serviceCollection.AddTransient<SetupSelectionPage>();
            serviceCollection.AddTransient<AccessCodePage>();
            serviceCollection.AddTransient<ManualBrandSelectionPage>();
            serviceCollection.AddTransient<QRCodeScanningPage>();
            serviceCollection.AddTransient<QRCodeScanFailurePage>();
            serviceCollection.AddTransient<QRCodeScanSuccessPage>();
            serviceCollection.AddTransient<BLEPairingPage>();
            serviceCollection.AddTransient<BLEPairingFailedPage>();
            serviceCollection.AddTransient<BLENotPairedPage>();
            serviceCollection.AddTransient<BLEInstructionsPage>();
            serviceCollection.AddTransient<DiscoveredDevicesPage>();
            serviceCollection.AddTransient<HICategorySelectionPage>();
            serviceCollection.AddTransient<AcousticConnectionInstructionPage>();
            serviceCollection.AddTransient<AcousticConnectionConfirmationPage>();
            serviceCollection.AddTransient<ConnectionSuccessPage>();
            serviceCollection.AddTransient<ProgramSelectorPage>();
            serviceCollection.AddTransient<UniversalTinnitusConfigurationPage>();
            serviceCollection.AddTransient<ProgramConfigurationPage>();
            serviceCollection.AddTransient<TinnitusConfigurationPage>();
            serviceCollection.AddTransient<DirectionalHearingConfigurationPage>();
            //Home
            serviceCollection.AddTransient<HomePage>();
            //DirectRemoteFittingPage
            serviceCollection.AddTransient<DirectRemoteFittingPage>();
            //PracticeInformationPage
            serviceCollection.AddTransient<PracticeInfoPage>();
            // SettingsPage is transient while SettingsViewModel is a singleton in
            // RegisterViewModels, so any page instance that receives that view model from the
            // container gets the same object.
            serviceCollection.AddTransient<SettingsPage>();
            serviceCollection.AddTransient<HearingAidSettingsPage>();
            serviceCollection.AddTransient<AppSettingsPage>();
            serviceCollection.AddTransient<HelpPage>();
            serviceCollection.AddTransient<VersionsPage>();
            serviceCollection.AddTransient<ImprintPage>();
            serviceCollection.AddTransient<LegalNoticePage>();
            serviceCollection.AddTransient<AppInfoPage>();
            serviceCollection.AddTransient<PersonalDataPage>();
            // LowBatteryInterval and PowerOnDelays are page types without a Page suffix, and their
            // routes use paths of the same names.
            serviceCollection.AddTransient<LowBatteryInterval>();
            serviceCollection.AddTransient<PowerOnDelays>();
            serviceCollection.AddTransient<HandsFreePage>();
            serviceCollection.AddTransient<BrandWelcomePage>();
            serviceCollection.AddTransient<DataSenderDebugPage>();
            serviceCollection.AddTransient<LogSwitchPage>();
            serviceCollection.AddTransient<PushNotificationDebugPage>();
            // Two view models are registered here among the pages; like their debug pages they are
            // transient, so each resolve builds a new one.
            serviceCollection.AddTransient<PushNotificationDebugViewModel>();
            serviceCollection.AddTransient<VideoCallDebugPage>();
            serviceCollection.AddTransient<VideoCallDebugViewModel>();
            serviceCollection.AddTransient<TelecareConsentPersonalDataPage>();
            serviceCollection.AddTransient<PermissionPage>();
            serviceCollection.AddTransient<ActiveHealthPage>();
            serviceCollection.AddTransient<AudioStreamUsage>();
            // LoadedAssembliesPage is opened from the Loaded Assemblies debug entry through
            // DraladexViewPaths.LoadedAssembliesPage.
            serviceCollection.AddTransient<LoadedAssembliesPage>();
            serviceCollection.AddTransient<CallControlPage>();
            serviceCollection.AddTransient<WellbeingSettingsPage>();
            serviceCollection.AddTransient<MeasurementUnitSelectionPage>();
            serviceCollection.AddTransient<ForegroundServiceControlPage>();
            serviceCollection.AddTransient<UserRatingRequestDebugPage>();
            serviceCollection.AddTransient<FirmwareUpdateNotificationDebugPage>();
            serviceCollection.AddTransient<DataCollectionDebugPage>();
            serviceCollection.AddTransient<WellbeingDataDebugView>();
            serviceCollection.AddTransient<ActivateStreamingInformationPage>();
            serviceCollection.AddTransient<TvSoundUnpairingPage>();
            // ControlCenterView is routed under DraladexViewPaths.ControlCenterPopup, while
            // ControlCenterViewModel is a singleton registered in RegisterAppClasses.
            serviceCollection.AddTransient<ControlCenterView>();
        }

        /// <summary>
        /// Acoustic classes are registered before the QR code classes.
        /// </summary>
        private void ConfigureFoundation(DryIocLocatorAdapter locatorAdapter)
        {
            RegisterAcousticClasses(locatorAdapter, locatorAdapter);
            RegisterQrCodeClasses(locatorAdapter, locatorAdapter);
        }

        /// <summary>
        /// The three flags are combined with bitwise OR into one value, so tone playback checks all
        /// three output routes together.
        /// </summary>
        private static void ConfigureVolumeCheck(DryIocLocatorAdapter locatorAdapter)
        {
            // Resolved late in Run, so the ISoundPlayManager that won the replace rule across
            // hooks and components is the one that receives the tone play check.
            locatorAdapter.Resolve<RENBEVIA.Foundation.Audio.Abstractions.Contracts.ISoundPlayManager>()
                .SetTonePlayCheck(RENBEVIA.Foundation.Audio.Abstractions.Models.TonePlayCheck.VoiceCallSpeaker |
                                  RENBEVIA.Foundation.Audio.Abstractions.Models.TonePlayCheck.PhoneSpeaker |
                                  RENBEVIA.Foundation.Audio.Abstractions.Models.TonePlayCheck.VoiceCallBluetooth);
        }

        private static void RegisterDataSenderClasses(IServiceCollection serviceCollection)
        {
            // Singleton storage, so every consumer that receives IStorageService from the
            // container shares one store object.
            serviceCollection.AddSingleton<IStorageService, DataSenderDbStorageService>();
            serviceCollection.AddSingleton<IDataSenderConstraintValidator, DataSenderConstraintValidator>();
        }

        /// <summary>
        /// Detaches itself after the first call so a second initialization pass does not call it
        /// again.
        /// </summary>
        private static void LocatorInitialized(IBasicLocator locator)
        {
            // The same static method group is passed as at registration; two delegates for the
            // same static method compare equal, which lets this call match the delegate added in
            // Run.
            locator.DeregisterFromLocatorIsInitialized(LocatorInitialized);
        }

        /// <summary>
        /// Adds the developer menu entries in display order. Every entry registered here passes
        /// false as the risk-relevant flag.
        /// </summary>
        private static void RegisterDebugPages(IServiceProvider serviceProvider)
        {
            // GetRequiredService throws if no IDebugViewItemService is registered;
            // RegisterDebugService adds it as a singleton, so the entries below land in one shared
            // list.
            IDebugViewItemService debugViewItemService = serviceProvider.GetRequiredService<IDebugViewItemService>();

            // Each helper call only stores a title and a path; the path is turned into a page when
            // the entry is tapped, so a missing route shows up at tap time rather than here.
            AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                "Logs",
                DraladexViewPaths.LogPage);

            AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                "Select Environment",
                DraladexViewPaths.EnvironmentSwitchDebugPage);

            AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                "Data Collection",
                DraladexViewPaths.DataCollectionDebugPage);

            AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                "DA Events",
                DraladexViewPaths.EventDebugPage);

            AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                "Generate Logs",
                DraladexViewPaths.LogGeneratorDebugPage);

            // The path for this entry comes from NavigationPaths in the navigation contracts
            // rather than from DraladexViewPaths.
            AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                "TelecareConsent",
                NavigationPaths.TelecareSetupPage);

            AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                "Foreground Service Control",
                DraladexViewPaths.ForegroundServiceControlPage);

            AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                "Push Notification",
                DraladexViewPaths.PushNotificationDebugPage);

            AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                "Video Call",
                DraladexViewPaths.VideoCallDebugPage);

            // This entry is added only for one app record, so the menu contents differ between
            // brands.
            if (AppRecordConfig.AppRecord == AppRecord.Olympus)
                AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                    "HAAS Info",
                    DraladexViewPaths.HearingAsServiceDebugPage);

            // The argument order makes this entry fetch context information without navigating,
            // while the "Digital Assistant" entry below navigates instead.
            debugViewItemService.RegisterDebugViewItem(DebugViewItem.From("Digital Assistant Context Information", false, () => NavigateToDa(serviceProvider, false, true)));

            AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                "Data Sender",
                DraladexViewPaths.DataSenderDebugPage);

            AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                "Log Switch",
                DraladexViewPaths.LogSwitchPage);

            AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                "Loaded Assemblies",
                DraladexViewPaths.LoadedAssembliesPage);

            // With isDigitalAssistant true, NavigateToDa sets the debug flag on the brand's view
            // model before navigating, and the false getContext argument plays no part.
            debugViewItemService.RegisterDebugViewItem(DebugViewItem.From("Digital Assistant", false, () => NavigateToDa(serviceProvider, true, false)));

            // Resolves IOnboardingService at tap time and returns the task from Show with the
            // app-wide onboarding scope.
            debugViewItemService.RegisterDebugViewItem(DebugViewItem.From("Onboarding", false, () => serviceProvider.GetRequiredService<IOnboardingService>().Show(OnboardingScope.App)));

            AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                "User Rating Request",
                DraladexViewPaths.UserRatingRequestDebugPage);

            AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                "Wellbeing Data",
                DraladexViewPaths.WellbeingDataDebugView);

            AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                "Firmware Update Notification",
                DraladexViewPaths.FirmwareUpdateNotificationDebugPage);

            AddDebugViewItemService(serviceProvider, false, debugViewItemService,
                "Data Logging Readout",
                DraladexViewPaths.DataLoggingReadoutDebugPage);

            // Tapping this entry throws on purpose to trigger an app crash.
            debugViewItemService.RegisterDebugViewItem(DebugViewItem.From("Crash The App", () => throw new NotImplementedException()));

            // Entries with these exact titles, which come from other registrations, get a suffix
            // marking them unavailable; a title must match exactly, and a renamed entry no longer
            // gets the marker.
            foreach (var debugViewItem in debugViewItemService.Options)
                switch (debugViewItem.Title)
                {
                    // Only Title is changed on matching items, so the Options sequence itself is
                    // not modified during the loop. For example "Log Configuration" becomes "Log
                    // Configuration | not avialable atm", which no longer matches any case, so
                    // running the loop again leaves it as it is.
                    case "Log Configuration":
                    case "In App Notification Service":
                    case "Manual Steerable Beam":
                    case "Unknown Step value handling":
                    {
                        AddNoAvailableHintToDebugPages(debugViewItem);
                        break;
                    }
                }
        }

        /// <summary>
        /// Each entry keeps the provider and path and resolves INavigationService only when tapped,
        /// not when the entry is registered.
        /// </summary>
        private static void AddDebugViewItemService(IServiceProvider serviceProvider, bool isRiskRelevant,
            IDebugViewItemService debugViewItemService,
            string debugPageTitle, string debugPagePath)
        {
            // The lambda captures this call's provider and path, so each entry keeps its own path
            // instead of sharing the last one registered.
            debugViewItemService.RegisterDebugViewItem(DebugViewItem.From(
                debugPageTitle,
                isRiskRelevant,
                () => NavigateTo(serviceProvider, debugPagePath)));
        }

        /// <summary>
        /// isDigitalAssistant takes precedence: when it is true, getContext is ignored. When both
        /// are false the method does nothing and returns a completed task.
        /// </summary>
        private static Task NavigateToDa(IServiceProvider serviceProvider, bool isDigitalAssistant = false, bool getContext = false)
        {
            // Example: the Digital Assistant entry passes true and false and navigates; the
            // context entry passes false and true, skips this block and starts the context request
            // below.
            if (isDigitalAssistant)
            {
                // IConfigurationManager forwards to the ConfigurationManager singleton registered
                // in RegisterAppClasses, so AppRecord is read from the shared configuration.
                var configurationManager = serviceProvider.GetRequiredService<IConfigurationManager>();
                // IDigitalAssistantNavigator forwards to the single DigitalAssistantNavigator
                // instance registered in RegisterAppClasses.
                var da = serviceProvider.GetRequiredService<IDigitalAssistantNavigator>();

                // On Evvidor the debug flag is set on the Evvidor view model; other brands set
                // it on DigitalAssistantViewModel. Both then navigate the same way.
                if (configurationManager.AppRecord == AppRecord.Evvidor)
                {
                    // The view model is resolved before navigating so IsDebugMode is set on the
                    // instance the container returns; whether the page then gets that same
                    // instance depends on how the view model type is registered.
                    var evvidorAssistantViewModel = serviceProvider.GetRequiredService<EvvidorAssistantViewModel>();
                    evvidorAssistantViewModel.IsDebugMode = true;
                    return da.NavigateToDigitalAssistant(isDigitalAssistant: true);
                }

                var digitalAssistantViewModel = serviceProvider.GetRequiredService<DigitalAssistantViewModel>();
                digitalAssistantViewModel.IsDebugMode = true;

                return da.NavigateToDigitalAssistant(isDigitalAssistant: true);
            }

            if (getContext)
            {
                // IDigitalAssistantClientAdapter forwards to the DigitalAssistantClientAdapter
                // singleton registered in RegisterAppClasses.
                var daViewModelHandler = serviceProvider.GetRequiredService<IDigitalAssistantClientAdapter>();
                // The context request is started without waiting for a result.
                daViewModelHandler.GetContextInformationOfDA();
            }

            // Reached when getContext is true or when both flags are false.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Resolves INavigationService at tap time and returns the task from NavigateAsync, so the
        /// debug entry gets that navigation task.
        /// </summary>
        private static Task NavigateTo(IServiceProvider serviceProvider, string debugPagePath)
        {
            var navigationService = serviceProvider.GetRequiredService<INavigationService>();
            return navigationService.NavigateAsync(debugPagePath);
        }

        /// <summary>
        /// Runs schema updates first, then stores the app version as both the app version and the
        /// database version whenever the stored app version differs from the installed one. A
        /// missing stored AppVersion would fail on the Equals call.
        /// </summary>
        private static void PerformDatabaseMigration()
        {
            // IDbUpdateService is the singleton from RegisterAppClasses; Update runs on every
            // start and before the version comparison, so schema updates apply even when the
            // stored version already matches.
            var databaseUpdateService = BasicLocator.CurrentBasic.CreateInstance<IDbUpdateService>();
            databaseUpdateService.Update();

            // Both managers come through BasicLocator.CurrentBasic, which Run set to the adapter;
            // IVersionTracking is supplied by the VersionTracking.Default factory in
            // RegisterEssentials.
            var foundationConfigurationManager = BasicLocator.CurrentBasic.CreateInstance<IFoundationConfigurationManager>();
            var versionTracking = BasicLocator.CurrentBasic.CreateInstance<IVersionTracking>();

            // The comparison uses the current culture; any difference, upgrade or downgrade,
            // overwrites both stored versions.
            if (!foundationConfigurationManager.AppVersion.Equals(versionTracking.CurrentVersion, StringComparison.CurrentCulture))
            {
                // Example: with stored AppVersion X and installed version Y, the strings differ,
                // so AppVersion and DatabaseVersion both become Y; on the next start both sides
                // read Y and this block is skipped.
                foundationConfigurationManager.AppVersion = versionTracking.CurrentVersion;
                foundationConfigurationManager.DatabaseVersion = versionTracking.CurrentVersion;
            }
        }

        private static void RegisterAppClasses(IServiceCollection serviceCollection)
        {
            // IAppMetaDataProvider and IModalNavigationService are transient, so consumers do not
            // share their instances.
            serviceCollection.AddTransient<IAppMetaDataProvider, AppMetaDataProvider>();
            serviceCollection.AddTransient<IModalNavigationService, ModalNavigationService>();
            // One page cache for the whole app, as a singleton.
            serviceCollection.AddSingleton<IFormsPageCache, FormsPageCache>();
            serviceCollection.AddSingleton<INavigationMappingsService, NavigationMappingsService>();
            serviceCollection.AddSingleton<IModifyToolbarService, ModifyToolbarService>();
            serviceCollection.AddSingleton<IDatabaseDumpService, DatabaseDumpService>();
            serviceCollection.AddTransient<IActivityIndicatorFactory, ActivityIndicatorFactory>();
            serviceCollection.AddTransient<IGenericPageProvider, GenericPageProvider>();
            serviceCollection.AddTransient<IPrepareManager, PrepareManager>();

            // Essentials or Maui functions.
            serviceCollection.AddSingleton(_ => Share.Default);
            // The Share.Default factory above is registered as IShare, because the type argument
            // is inferred from the factory's return type; FileSystemImplementation is instead
            // built by the container.
            serviceCollection.AddSingleton<IFileSystem, FileSystemImplementation>();
            serviceCollection.AddSingleton<IFileSystemHelper, FileSystemHelper>();
            // The log share and export services are transient, so each consumer gets its own
            // instance.
            serviceCollection.AddTransient<ILogShareService, LogShareService>();
            serviceCollection.AddTransient<ILogExportService, LogExportService>();

            // Navigation, this one is backed by the Forms stack. Needed if standard Forms
            // Navigation is used.
            serviceCollection.AddSingleton<FormsNavigationEventWrapper>();
            // These forward to the single FormsNavigationEventWrapper, so all three service types
            // share one instance instead of each creating its own.
            serviceCollection
                .AddSingleton<IFormsNavigationEventWrapper>(x =>
                    x.GetRequiredService<FormsNavigationEventWrapper>());
            serviceCollection.AddSingleton<IPlatformNavigationEventProvider>(
                x => x.GetRequiredService<FormsNavigationEventWrapper>());
            // Navigation, this one is backed by the Forms stack. Needed if standard Forms
            // Navigation is used.
            serviceCollection.AddSingleton<FormsNavigationWrapper>();
            // The navigation provider and the page-typed platform navigation both return the
            // single FormsNavigationWrapper, so navigation state lives in one object.
            serviceCollection.AddSingleton<IPlatformNavigationProvider>(
                x => x.GetRequiredService<FormsNavigationWrapper>());
            serviceCollection.AddSingleton<IPlatformNavigation<Microsoft.Maui.Controls.Page, PropertyChangedHandlerBase>>(
                x => x.GetRequiredService<FormsNavigationWrapper>());
            serviceCollection.AddSingleton<IResolveViewForViewModelService, ResolveViewForViewModelService>();

            serviceCollection.AddSingleton<IConfigFileRepository, ConfigFileRepository>();
            serviceCollection.AddSingleton<IProgramRepository, ProgramRepository>();
            serviceCollection.AddSingleton<IConfigFileManager, ConfigFileManager>();
            // FoundationConfigurationManager is the singleton whose AppVersion and DatabaseVersion
            // PerformDatabaseMigration reads and writes.
            serviceCollection.AddSingleton<IFoundationConfigurationManager, FoundationConfigurationManager>();
            serviceCollection.AddSingleton<IFoundationPersistencyMigration, FoundationPersistencyMigration>();
            serviceCollection.AddSingleton<IFoundationConfigurationRepository, FoundationConfigurationRepository>();
            // FoundationDatabase is registered by concrete type only, so consumers have to ask for
            // the class itself.
            serviceCollection.AddSingleton<FoundationDatabase>();
            serviceCollection.AddSingleton<CorrelationService>();
            // Both correlation interfaces resolve to the same CorrelationService, so they share
            // one correlation state.
            serviceCollection.AddSingleton<ICorrelationService>(sp => sp.GetRequiredService<CorrelationService>());
            serviceCollection.AddSingleton<Component.Http.Abstractions.ICorrelationService>(sp => sp.GetRequiredService<CorrelationService>());
            serviceCollection.AddTransient<IPairingTypeService, PairingTypeService>();
            // Registered again further down; under the replace rule the later registration is the
            // one kept.
            serviceCollection.AddSingleton<ILocalNotificationService, Component.Core.MAUI.Services.PluginLocalNotificationService>();
            // BleDataBase is also a concrete-type singleton with no interface binding.
            serviceCollection.AddSingleton<BleDataBase>();

            serviceCollection.AddSingleton<IConfigurationFileUpdater, ConfigurationFileUpdater>();
            serviceCollection.AddSingleton<IDeviceInformationRepository, DeviceInformationRepository>();
            serviceCollection.AddSingleton<IFb4HDataRepository, Fb4HDataRepository>();
            serviceCollection.AddSingleton<IDeviceInformationManager, DeviceInformationManager>();

            serviceCollection.AddSingleton<IFb4HDataManager, Fb4HDataManager>();
            // One encoder instance built here is shared by every consumer as a singleton.
            var cryptoEncoder = new CryptoEncoder("CRYPTO_KEY_PLACEHOLDER");
            serviceCollection.AddSingleton<ICryptoEncoder>(cryptoEncoder);

            // ILogRepository is the singleton on which Run calls ClearOldEntries at the end of
            // startup.
            serviceCollection.AddSingleton<ILogRepository, LogRepository>();
            serviceCollection.AddSingleton<IProgramNameToPnlTranslator, ProgramNameToPnlTranslator>();
            serviceCollection.AddTransient<IProgramNameToProgramNameLabelMapper, ProgramNameToProgramNameLabelMapper>();
            serviceCollection.AddSingleton<IDraladexDatabaseService, DraladexDatabaseService>();

            // The concrete class is a singleton, and the two interfaces forward to it so
            // configuration and stored credentials live in one object.
            serviceCollection.AddSingleton<ConfigurationManager>();
            serviceCollection.AddSingleton<IConfigurationManager>(sp => sp.GetRequiredService<ConfigurationManager>());
            serviceCollection.AddSingleton<IStoreAuthenticationInformationService>(sp => sp.GetRequiredService<ConfigurationManager>());
            serviceCollection.AddSingleton<IUserCredentialLocalDataManager, UserCredentialLocalDataManager>();

            // NotificationTokens is shared by the token store interface and the push token
            // provider interface, so a token written through one is read through the other.
            serviceCollection.AddSingleton<NotificationTokens>();
            serviceCollection.AddSingleton<INotificationTokens>(sp => sp.GetRequiredService<NotificationTokens>());
            serviceCollection.AddSingleton<IPushNotificationTokenProvider>(sp => sp.GetRequiredService<NotificationTokens>());

            serviceCollection.AddSingleton<IVideoCallAdapter, VideoCallAdapter>();
            serviceCollection.AddSingleton<IHearingSystemInitializationHelper, HearingSystemInitializationHelper>();
            serviceCollection.AddSingleton<IApplicationStartupConditionProvider, ApplicationStartupConditionProvider>();

            // One SqLiteConnectionWrapper serves the whole app as a singleton, while the per-type
            // ISqlConnectionHelper registrations further down are transient.
            serviceCollection.AddSingleton<ISqLiteConnection, SqLiteConnectionWrapper>();
            serviceCollection.AddSingleton<ProgramUtilities>();
            // GetService returns null if ProgramUtilities is not registered, whereas
            // GetRequiredService throws; here it is registered two lines above.
            serviceCollection.AddSingleton<IProgramUtilities>(provider => provider.GetService<ProgramUtilities>());
            serviceCollection.AddSingleton<IColors, Colors>();
            // Authentication is registered by concrete type only.
            serviceCollection.AddSingleton<Authentication>();
            serviceCollection.AddSingleton<IDeviceOsVersionService, DeviceOsVersionService>();
            serviceCollection.AddSingleton<IPopupNavigationService, PopupNavigationService>();

            serviceCollection.AddSingleton<ILocalNotificationService, Component.Core.MAUI.Services.PluginLocalNotificationService>();
            serviceCollection.AddSingleton<ILocalNotificationManager, LocalNotificationManager>();
            serviceCollection.AddSingleton<INotificationHelper, NotificationHelper>();
            serviceCollection.AddSingleton<IBleConnectionStateProvider, BleConnectionStateProvider>();
            // The firmware rule set, model information and ruleset version services are transient.
            serviceCollection.AddTransient<IDeviceFirmwareRuleSetProvider, DeviceFirmwareRuleSetProvider>();
            serviceCollection.AddTransient<IDeviceModelInformationService, DeviceModelInformationService>();
            serviceCollection.AddTransient<IRulesetVersionInfoService, RulesetVersionInfoService>();
            // Transient, so each consumer gets its own SemaphoreSlimWrapper instance, and two
            // consumers do not block each other through this registration.
            serviceCollection.AddTransient<ISemaphoreSlimWrapper, SemaphoreSlimWrapper>();
            serviceCollection.AddSingleton<FitPacketTrackingService>();
            // VersionCheckResponse and VersionCheckInfo are concrete singletons, so every consumer
            // that injects them works on one shared object.
            serviceCollection.AddSingleton<VersionCheckResponse>();
            serviceCollection.AddSingleton<VersionCheckInfo>();
            serviceCollection.AddSingleton<IFeatureManager, FeatureManager>();

            serviceCollection.AddSingleton<IAppVersionControlManager, AppVersionControlManager>();
            // AppLaunchManager is a concrete singleton, and the fully qualified IAppLaunchManager
            // interface forwards to it.
            serviceCollection.AddSingleton<AppLaunchManager>();
            serviceCollection.AddSingleton<DRALADEX.Core.Interfaces.Services.Managers.IAppLaunchManager>(x => x.GetRequiredService<AppLaunchManager>());
            serviceCollection.AddTransient<IUserSettingPersistenceHandler, UserSettingPersistenceHandler>();
            serviceCollection.AddSingleton<IBleBondingService, BleBondingService>();
            serviceCollection.AddSingleton<IVersionCheckManager, VersionCheckManager>();
            serviceCollection.AddSingleton<IAcousticCommandIssueCallback, AcousticCommandIssueCallback>();
            serviceCollection.AddSingleton<IDraladexPairingService, DraladexPairingService>();
            serviceCollection.AddSingleton<IDraladexUnpairingService, DraladexUnpairingService>();
            serviceCollection.AddSingleton<IResetConfigurationService, ResetConfigurationService>();
            serviceCollection.AddSingleton<IProgramFacade, ProgramFacade>();
            serviceCollection.AddSingleton<IConnectionCancellationTokenService, ConnectionCancellationTokenService>();
            serviceCollection.AddSingleton<ISetupSelectionService, SetupSelectionService>();
            serviceCollection.AddSingleton<IIsieNotificationService, IsieNotificationService>();
            serviceCollection.AddSingleton<IConnectionStateProvider, ConnectionStateProvider>();
            serviceCollection.AddSingleton<IConfigurationFacade, ConfigurationFacade>();
            serviceCollection.AddSingleton<IPairingSetupService, PairingSetupService>();
            serviceCollection.AddSingleton<IHearingSystemStorageService, HearingSystemStorageService>();
            serviceCollection.AddSingleton<IBluetoothFacade, BluetoothFacade>();
            // IPairingFacade is transient while the facades around it are singletons.
            serviceCollection.AddTransient<IPairingFacade, PairingFacade>();
            serviceCollection.AddSingleton<IDraladexHearingSystemFacade, DraladexHearingSystemFacade>();
            // One HearingSystemProvider backs the four provider interfaces, so they all share one
            // state.
            serviceCollection.AddSingleton<HearingSystemProvider>();
            serviceCollection.AddSingleton<IHearingSystemProvider>(x => x.GetRequiredService<HearingSystemProvider>());
            serviceCollection.AddSingleton<IArcHearingSystemProvider>(x => x.GetRequiredService<HearingSystemProvider>());
            serviceCollection.AddSingleton<IBleHearingSystemProvider>(x => x.GetRequiredService<HearingSystemProvider>());
            serviceCollection.AddSingleton<IHearingSystemInitializationService, HearingSystemInitializationService>();
            serviceCollection.AddSingleton<IPermissionIntentViewModelHolder, PermissionIntentViewModelHolder>();
            serviceCollection.AddSingleton<IConfigFileUpdater, ConfigFileUpdater>();

            // The drawer view model is transient, while AppStatus is one shared singleton.
            serviceCollection.AddTransient<MainDrawerPageViewModel>();
            serviceCollection.AddSingleton<AppStatus>();

            serviceCollection.AddTransient<RTAppToolbarViewModel>();
            // ControlCenterViewModel is a singleton, while the toolbar and status view models
            // around it are transient and built anew on each resolve.
            serviceCollection.AddSingleton<ControlCenterViewModel>();
            serviceCollection.AddTransient<ConnectionStatusViewModel>();
            serviceCollection.AddTransient<BatteryStatusViewModel>();
            serviceCollection.AddSingleton<ITelecareSetupHelper, TelecareSetupHelper>();
            // LocalSalesMarketInfo is a concrete transient.
            serviceCollection.AddTransient<LocalSalesMarketInfo>();
            serviceCollection.AddTransient<IPermissionViewModelUtility, PermissionViewModelUtility>();

            serviceCollection.AddSingleton<IInMemoryDataStore, InMemoryDataStore>();
            serviceCollection.AddTransient<BatteryControlCenterItem>();
            serviceCollection.AddSingleton<IForegroundServiceControl, ForegroundServiceControl>();
            serviceCollection.AddSingleton<IHearingLessonDetailLocalDataManager, HearingLessonDetailLocalDataManager>();

            serviceCollection.AddSingleton<IDailySatisfactionLocalDataManager, DailySatisfactionLocalDataManager>();
            serviceCollection.AddSingleton<IHiConfigurationRepository, HiConfigurationRepository>();
            serviceCollection.AddSingleton<IHearingProductDataRawLocalDataManager, HearingProductDataRawLocalDataManager>();
            serviceCollection
                .AddSingleton<IHiConfigurationRemoteDataManager, HiConfigurationRemoteDataManager>();

            serviceCollection.AddSingleton<ITelecareConnectionRepository, TelecareConnectionRepository>();
            serviceCollection.AddSingleton<ITelecareConnectionRemoteDataManager, TelecareConnectionRemoteDataManager>();
            // Connection management and keeping an existing connection share one instance.
            serviceCollection.AddSingleton<TelecareConnectionManager>();
            serviceCollection.AddSingleton<ITelecareConnectionManager>(sp => sp.GetRequiredService<TelecareConnectionManager>());
            serviceCollection.AddSingleton<IKeepExistingConnectionService>(sp => sp.GetRequiredService<TelecareConnectionManager>());
            // ConfigurationService is named with its full namespace to take the implementation
            // from the contracts services namespace.
            serviceCollection.AddSingleton<IConfigurationService, DRALADEX.Core.Components.Contracts.Services.ConfigurationService>();
            serviceCollection.AddSingleton<IDraladexUseCaseApiService, DraladexUseCaseApiService>();
            serviceCollection.AddSingleton<IPracticeInfoRemoteDataManager, PracticeInfoRemoteDataManager>();
            serviceCollection.AddSingleton<IPracticeInfoRepository, PracticeInfoRepository>();

            serviceCollection.AddSingleton<IInternalDataCollection,
                InternalDataCollectionService>();

            serviceCollection.AddTransient<IHearingSystemPersistenceService, HearingSystemPersistenceService>();
            serviceCollection.AddTransient<IHearingSystemSettingsService, HearingSystemSettingsService>();

            serviceCollection.AddSingleton<IOperationTimeReadService, OperationTimeReadService>();
            serviceCollection.AddSingleton<IHIOperationTime, HIOperationTime>();

            serviceCollection.AddSingleton<IWearingTimeRepository, WearingTimeRepository>();
            serviceCollection
                .AddSingleton<IWearingTimeRemoteDataManager, WearingTimeRemoteDataManager>();
            serviceCollection.AddSingleton<ITelecareAPIHelper, TelecareAPIHelper>();

            // WearingTimeSync is one shared singleton, while WearingTimeManager and
            // TokenInformationService are transient.
            serviceCollection.AddSingleton<IWearingTimeSync, WearingTimeSync>();
            serviceCollection.AddTransient<IWearingTimeManager, WearingTimeManager>();
            serviceCollection.AddTransient<ITokenInformationService, TokenInformationService>();
            // The backend URLs and the regulatory data URL come from one BackendUrlService
            // instance.
            serviceCollection.AddSingleton<BackendUrlService>();
            serviceCollection.AddSingleton<IBackendUrlService>(sp => sp.GetRequiredService<BackendUrlService>());
            serviceCollection.AddSingleton<IRegulatoryDataApiUrl>(sp => sp.GetRequiredService<BackendUrlService>());
            serviceCollection.AddSingleton<IPushNotificationService, PushNotificationService>();

            // There are two IDataTrackingService interfaces: this fully qualified one from the
            // app's tracking namespace and the Component.Contracts one registered further down,
            // each bound to its own implementation.
            serviceCollection.AddSingleton<ITrackingService, TrackingService>();
            serviceCollection.AddSingleton<DRALADEX.Core.Services.Tracking.IDataTrackingService, DRALADEX.Core.Services.Tracking.DataTrackingService>();

            serviceCollection.AddTransient<IDeferredDataSender, DeferredDataSender>();
            // IDataSender and IDeferredDataSender are transient.
            serviceCollection.AddTransient<IDataSender, DataSender>();
            serviceCollection.AddSingleton<Core.Services.Localization.ITextService, TextService>();
            serviceCollection.AddSingleton<IHiBrandFacade, HiBrandFacade>();
            serviceCollection.AddTransient<IBrandConverter, BrandConverter>();

            // ISendLogFeatureConfiguration is bound to the OffByDefaultConfiguration nested type.
            serviceCollection.AddSingleton<ISendLogFeatureConfiguration, DRALADEX.Core.Services.SendLogs.SendLogFeatureConfiguration.OffByDefaultConfiguration>();
            serviceCollection.AddSingleton<ISendLogFeature, SendLogFeature>();
            serviceCollection.AddSingleton<IAttachmentCreator, ZipFileAttachmentCreator>();

            serviceCollection.AddSingleton<IChatLocalDataManager, ChatLocalDataManager>();
            // IDbUpdateService is the service PerformDatabaseMigration resolves and calls Update
            // on.
            serviceCollection.AddSingleton<IDbUpdateService, DbUpdateService>();
            // The table types below are concrete singletons, so each table object exists once per
            // container.
            serviceCollection.AddSingleton<ITableFactory, TableFactory>();
            serviceCollection.AddSingleton<ConfigurationTable>();
            serviceCollection.AddSingleton<HcpInformationTable>();
            serviceCollection.AddSingleton<UserCredentialsTable>();
            serviceCollection.AddSingleton<DailySatisfactionTable>();
            serviceCollection.AddSingleton<HearingProductRawTable>();
            serviceCollection.AddSingleton<ChatInformationTable>();
            serviceCollection.AddSingleton<FoundationConfigurationTable>();
            serviceCollection.AddSingleton<ProgramTable>();
            serviceCollection.AddSingleton<ConfigTable>();
            serviceCollection.AddSingleton<DeviceInfoTable>();
            serviceCollection.AddSingleton<Fb4HCalculationDetailsTable>();
            serviceCollection.AddSingleton<Fb4HSummaryTable>();
            serviceCollection.AddSingleton<HearingLessonDetailTable>();
            // Open generic: any ISqlConnectionHelper<T> resolves to a new SqlConnectionHelper<T>.
            serviceCollection.AddTransient(typeof(ISqlConnectionHelper<>), typeof(SqlConnectionHelper<>));
            // The concrete providers must be resolvable so RegisterAuthProvider can register them
            // by type.
            serviceCollection.AddSingleton<DraladexUseCaseApiBasicTokenProvider>();
            serviceCollection.AddSingleton<TelecareAuthenticationTokenProvider>();
            // IAuthenticationService is the service RegisterAuthProvider resolves to bind the two
            // token providers registered just above.
            serviceCollection.AddSingleton<IAuthenticationService, Component.Core.Services.AuthenticationService>();

            // IBrandingService here is the alias for the branding abstractions interface set in
            // the using directives.
            serviceCollection.AddSingleton<IBrandingService, BrandingService>();
            // FoundationLogProvider is bound as the ILoggerProvider of
            // Microsoft.Extensions.Logging.
            serviceCollection.AddSingleton<ILoggerProvider, FoundationLogProvider>();
            serviceCollection.AddSingleton<IMetaDataService, MetaDataService>();
            // The Component.Contracts IDataTrackingService, separate from the app tracking
            // interface registered earlier.
            serviceCollection.AddSingleton<Component.Contracts.IDataTrackingService, DRALADEX.Core.Components.Contracts.Services.DataTrackingService>();
            serviceCollection.AddSingleton<ICultureInfoService, CultureInfoService>();
            serviceCollection.AddSingleton<ILocalizationService, Localization.LocalizationService>();
            serviceCollection.AddSingleton<IProgramMapperFactory, ProgramMapperFactory>();
            serviceCollection.AddSingleton<IHiPlatformService, HiPlatformService>();
            serviceCollection.AddTransient<IHashService, HashService>();
            serviceCollection.AddTransient<IFileReader, FileReader>();
            serviceCollection.AddTransient<IPairingDataService, PairingDataService>();
            serviceCollection.AddSingleton<ILocationPermissionService, LocationPermissionService>();
            serviceCollection.AddSingleton<IBleConnectionNavigationService, BleConnectionNavigationService>();
            serviceCollection.AddTransient<IRemoteControlClientHelper, RemoteControlHelper>();
            serviceCollection.AddTransient<IProgramClientHelper, ProgramClientHelper>();
            serviceCollection.AddSingleton<IActiveHealthHelper, ActiveHealthHelper>();
            serviceCollection.AddSingleton<IHearingAidsService, HearingAidsService>();
            serviceCollection.AddSingleton<IErrorCodeService, ErrorCodeService>();
            serviceCollection.AddSingleton<IAppRatingConfigurationService, AppRatingConfigurationService>();
            serviceCollection.AddTransient<IDisplayDiscoveryResultFactory, DisplayDiscoveryResultFactory>();
            serviceCollection.AddSingleton<IRemoteFittingConfigurationUpdater, RemoteFittingConfigurationUpdater>();
            // NavigationMapper is a concrete singleton; InitializeAppNavigation resolves it and
            // calls its InitializeAppNavigation.
            serviceCollection.AddSingleton<NavigationMapper>();
            serviceCollection.AddSingleton<DirectRemoteFittingService>();
            // ISimulationConfigurationManager is bound to NullSimulationConfigurationManager.
            serviceCollection.AddSingleton<ISimulationConfigurationManager, NullSimulationConfigurationManager>();
            serviceCollection.AddTransient<ITimerFactory, Component.Core.Services.TimerFactory>();
            serviceCollection.AddTransient<ITimerService, TimerService>();
            serviceCollection.AddSingleton<IBrowserService, BrowserService>();
            serviceCollection.AddSingleton<IWriteProgramService, WriteProgramService>();
            // Browser.Default is registered as IBrowser through the factory's return type,
            // separate from the app's IBrowserService binding above.
            serviceCollection.AddSingleton(_ => Browser.Default);
            serviceCollection.AddTransient<IDraladexConsentManager, TelecareConsentDeletionSafeGuardService>();
            // The two activation providers are concrete transients.
            serviceCollection.AddTransient<TelecareActivationProvider>();
            serviceCollection.AddTransient<DigitalAssistantActivationProvider>();
            serviceCollection.AddSingleton<DigitalAssistantNavigator>();
            // The navigator and helper interfaces share one DigitalAssistantNavigator instance.
            serviceCollection.AddSingleton<IDigitalAssistantNavigator>(sp =>
                sp.GetRequiredService<DigitalAssistantNavigator>());
            serviceCollection.AddSingleton<IDigitalAssistantHelper>(sp => sp.GetRequiredService<DigitalAssistantNavigator>());
            // DigitalAssistantClientAdapter is a concrete singleton and its interface forwards to
            // it; NavigateToDa uses that interface for the context request.
            serviceCollection.AddSingleton<DigitalAssistantClientAdapter>();
            serviceCollection.AddSingleton<IDigitalAssistantClientAdapter>(sp =>
                sp.GetRequiredService<DigitalAssistantClientAdapter>());
            // These four interfaces all forward to one TelecareConnectionFinalizer, so canceling,
            // proceeding and the stay-connected check see the same state.
            serviceCollection.AddSingleton<TelecareConnectionFinalizer>();
            serviceCollection.AddSingleton<ICancelTelecareConnectionService>(sp =>
                sp.GetRequiredService<TelecareConnectionFinalizer>());
            serviceCollection.AddSingleton<IDefineTargetPageAfterCancelingTelecareConnection>(sp =>
                sp.GetRequiredService<TelecareConnectionFinalizer>());
            serviceCollection.AddSingleton<IProceedAfterTelecareConnectionService>(sp =>
                sp.GetRequiredService<TelecareConnectionFinalizer>());
            serviceCollection.AddSingleton<ICheckTelecareStayConnected>(sp =>
                sp.GetRequiredService<TelecareConnectionFinalizer>());
            // TelecareUserInterfaceService backs both the user interface service and the telecare
            // component's activity loader interface.
            serviceCollection.AddSingleton<DRALADEX.Core.Services.Telecare.TelecareUserInterfaceService>();
            serviceCollection.AddSingleton<IUserInterfaceService>(sp => sp.GetRequiredService<DRALADEX.Core.Services.Telecare.TelecareUserInterfaceService>());
            serviceCollection.AddSingleton<Component.Telecare.Core.Abstractions.IActivityLoaderService>(sp => sp.GetRequiredService<DRALADEX.Core.Services.Telecare.TelecareUserInterfaceService>());
            // TelecarePermissionService is shared by the permission view model utility and the
            // notification permission interface.
            serviceCollection.AddSingleton<DRALADEX.Core.Services.Telecare.TelecarePermissionService>();
            serviceCollection.AddSingleton<ITelecarePermissionViewModelUtility>(sp => sp.GetRequiredService<DRALADEX.Core.Services.Telecare.TelecarePermissionService>());
            serviceCollection.AddSingleton<ITelecareNotificationPermissionService>(sp => sp.GetRequiredService<DRALADEX.Core.Services.Telecare.TelecarePermissionService>());
            serviceCollection.AddTransient<ActivateStreamingInformationViewModel>();

            // Setup state and reset share one handler instance.
            serviceCollection.AddSingleton<AppSetupStateHandler>();
            serviceCollection.AddSingleton<IAppSetupStateHandler>(sp => sp.GetRequiredService<AppSetupStateHandler>());
            serviceCollection.AddSingleton<IResetAppStateHandler>(sp => sp.GetRequiredService<AppSetupStateHandler>());

            serviceCollection.AddSingleton<IAppLinkService, AppLinkService>();

            serviceCollection.AddTransient<IBluetoothAndBatteryStatusModelFactory, BluetoothAndBatteryStatusModelFactory>();

            // Registered as ILauncher through the factory's return type; because it is transient
            // the lambda runs on every resolve and returns Launcher.Default each time.
            serviceCollection.AddTransient(_ => Launcher.Default);
            // These two component startups add to the same collection after everything above, and
            // the platform hook and the sidebar startup still run after them.
            DRALADEX.Core.FirmwareUpdateNotification.Startup.AddFirmwareUpdateNotification(serviceCollection);
            DRALADEX.Core.ReadOutDataLogging.Startup.AddReadOutDataLogging(serviceCollection);
        }

        /// <summary>
        /// Registered through the locator after the container is populated, because the chat
        /// handler choice depends on the brand read from configuration at runtime.
        /// </summary>
        private static void RegisterDigitalAssistantDependencies(IBasicServiceCollection containerBuilder, IBasicLocator locator)
        {
            // Resolved after ConfigureServices has populated the container, so this is the
            // ConfigurationManager singleton, and its AppRecord reflects the migration and
            // branding that ran before.
            var configurationManager = locator.CreateInstance<IConfigurationManager>();

            containerBuilder.RegisterSingleton<IDigitalAssistantAdapter, DigitalAssistantAdapter>();
            ConfigureBrandSpecificConfigurations(containerBuilder, configurationManager);

            // The digital assistant MAUI component receives the same AppRecord that chose the chat
            // handler.
            Component.DigitalAssistant.MAUI.Startup.InitAppRecord(configurationManager.AppRecord);
        }

        /// <summary>
        /// Example: with AppRecord.Evvidor the singleton IChatContentHandler is
        /// WizardContentHandler; with AppRecord.Olympus it is ChatContentHandler.
        /// </summary>
        private static void ConfigureBrandSpecificConfigurations(IBasicServiceCollection services, IConfigurationManager configurationManager)
        {
            // Evvidor uses the wizard handler and every other brand uses the chat handler; only
            // one is registered.
            if (configurationManager.AppRecord.Equals(AppRecord.Evvidor))
                services.RegisterSingleton<IChatContentHandler, WizardContentHandler>();
            else
                services.RegisterSingleton<IChatContentHandler, ChatContentHandler>();
        }

        private static void RegisterDataCollectionDependencies(IBasicServiceCollection containerBuilder)
        {
            // DataCollectionBase receives only the service collection side of the adapter.
            DataCollectionBase.Init(containerBuilder);
        }

        private static void RegisterDebugService(IServiceCollection serviceCollection)
        {
            // One IDebugViewItemService per container, so entries from RegisterDebugPages and from
            // other registrations end up in the same Options list.
            serviceCollection.AddSingleton<IDebugViewItemService, DebugViewItemService>();
            serviceCollection.AddTransient<ILoadedAssembliesService, LoadedAssembliesService>();
            serviceCollection.AddTransient<LogViewModel>();
            // The debug component's services are added here, and its routes later through
            // RegisterDebugPages in InitializeViewRepository.
            DRALADEX.Core.DebugPages.Startup.AddDebugPages(serviceCollection);
            serviceCollection.AddTransient<IFakeHearingAidsGlue, FakeHearingAidsGlueImplementation>();
            // DataLoggingReadoutDebugViewModel is also added in RegisterViewModels; this call
            // comes later in ConfigureServices, and both registrations are transient.
            serviceCollection.AddTransient<DataLoggingReadoutDebugViewModel>();
        }

        private static void RegisterSidebarService(IServiceCollection serviceCollection)
        {
            // The sidebar component adds its services first, and the three glue interfaces are
            // bound after it, so these bindings replace any the startup added for the same
            // interfaces.
            DRALADEX.Sidebar.Startup.AddSidebar(serviceCollection);
            serviceCollection.AddTransient<IConfigurationManagerGlue, ConfigurationManagerGlue>();
            serviceCollection.AddTransient<INotificationHelperGlue, NotificationHelperGlue>();
            serviceCollection.AddTransient<INativeActivityIndicatorGlue, NativeActivityIndicatorGlue>();
        }

        private static void RegisterEssentials(IServiceCollection serviceCollection)
        {
            // These entries wrap the MAUI platform defaults; the factories run on first resolve,
            // not at registration.
            serviceCollection.AddSingleton(_ => DeviceInfo.Current);
            // Each factory returns a platform default, so the type argument is that default's
            // interface type, for example IVibration here and IVersionTracking for
            // VersionTracking.Default.
            serviceCollection.AddSingleton(_ => Vibration.Default);
            serviceCollection.AddSingleton(_ => Email.Default);
            serviceCollection.AddSingleton(_ => Preferences.Default);
            // This IVersionTracking is the one PerformDatabaseMigration reads CurrentVersion from.
            serviceCollection.AddSingleton(_ => VersionTracking.Default);
            serviceCollection.AddSingleton<VersionTrackingService>();
            // Both version interfaces share one VersionTrackingService.
            serviceCollection.AddSingleton<IApplicationVersionService>(x => x.GetRequiredService<VersionTrackingService>());
            serviceCollection.AddSingleton<IVersionTrackingService>(x => x.GetRequiredService<VersionTrackingService>());
        }

        private static void InitializeAppNavigation()
        {
            // Resolves through BasicLocator.CurrentBasic, which Run set to the adapter;
            // NavigationMapper is the singleton from RegisterAppClasses.
            BasicLocator.CurrentBasic.Resolve<NavigationMapper>().InitializeAppNavigation();
            // The returned task is not awaited, so routes may still be registering when Run
            // continues; an exception there is not seen here.
            InitializeViewRepository(BasicLocator.CurrentBasic.Resolve<IViewRepository>());
        }

        /// <summary>
        /// Routes are registered one after another in this order. A page is reachable by path only
        /// if it is listed here and also registered as a transient view.
        /// </summary>
        private static async Task InitializeViewRepository(IViewRepository viewRepository)
        {
            //Debug
            await viewRepository.Register<DebugPage>(DraladexViewPaths.DebugPage);
            // Each await finishes before the next Register starts; if one throws, the method stops
            // and the routes after it are not registered.
            await viewRepository.Register<EventDebugPage>(DraladexViewPaths.EventDebugPage);
            await viewRepository.Register<EnvironmentSwitchDebugPage>(DraladexViewPaths.EnvironmentSwitchDebugPage);
            await viewRepository.Register<LogGeneratorDebugPage>(DraladexViewPaths.LogGeneratorDebugPage);
            await viewRepository.Register<LogPage>(DraladexViewPaths.LogPage);

            //Setup Process
            await viewRepository.Register<SetupSelectionPage>(DraladexViewPaths.SetupSelectionPage);
            await viewRepository.Register<AccessCodePage>(DraladexViewPaths.AccessCodePage);
            await viewRepository.Register<ManualBrandSelectionPage>(DraladexViewPaths.ManualBrandSelectionPage);
            await viewRepository.Register<QRCodeScanningPage>(DraladexViewPaths.QRCodeScanningPage);
            await viewRepository.Register<QRCodeScanFailurePage>(DraladexViewPaths.QRCodeScanFailurePage);
            await viewRepository.Register<QRCodeScanSuccessPage>(DraladexViewPaths.QRCodeScanSuccessPage);
            await viewRepository.Register<BLEPairingPage>(DraladexViewPaths.BLEPairingPage);
            await viewRepository.Register<BLEPairingFailedPage>(DraladexViewPaths.BLEPairingFailedPage);
            await viewRepository.Register<BLENotPairedPage>(DraladexViewPaths.BLENotPairedPage);
            await viewRepository.Register<BLEInstructionsPage>(DraladexViewPaths.BLEInstructionsPage);
            await viewRepository.Register<DiscoveredDevicesPage>(DraladexViewPaths.DiscoveredDevicesPage);
            await viewRepository.Register<HICategorySelectionPage>(DraladexViewPaths.HICategorySelectionPage);
            await viewRepository.Register<AcousticConnectionInstructionPage>(DraladexViewPaths.AcousticConnectionInstructionPage);
            await viewRepository.Register<AcousticConnectionConfirmationPage>(DraladexViewPaths.AcousticConnectionConfirmationPage);

            //Program Setup
            await viewRepository.Register<ProgramSelectorPage>(DraladexViewPaths.ProgramSelectorPage);
            await viewRepository.Register<UniversalTinnitusConfigurationPage>(DraladexViewPaths.UniversalTinnitusConfigurationPage);
            await viewRepository.Register<ProgramConfigurationPage>(DraladexViewPaths.ProgramConfigurationPage);
            await viewRepository.Register<TinnitusConfigurationPage>(DraladexViewPaths.TinnitusConfigurationPage);
            await viewRepository.Register<DirectionalHearingConfigurationPage>(DraladexViewPaths.DirectionalHearingConfigurationPage);

            // The HomePage route is registered after the setup and program setup routes.
            await viewRepository.Register<HomePage>(DraladexViewPaths.HomePage);

            await viewRepository.Register<DirectRemoteFittingPage>(DraladexViewPaths.DirectRemoteFittingPage);

            await viewRepository.Register<SettingsPage>(DraladexViewPaths.SettingsPage);
            await viewRepository.Register<HearingAidSettingsPage>(DraladexViewPaths.HearingAidSettingsPage);
            await viewRepository.Register<AppSettingsPage>(DraladexViewPaths.AppSettingsPage);

            // The firmware update page's path constant is named FirmwareUpdateNotificationScreen
            // rather than after the page class.
            await viewRepository.Register<FirmwareUpdateNotificationPage>(DraladexViewPaths.FirmwareUpdateNotificationScreen);

            await viewRepository.Register<HelpPage>(DraladexViewPaths.HelpPage);

            await viewRepository.Register<VersionsPage>(DraladexViewPaths.VersionsPage);

            await viewRepository.Register<ImprintPage>(DraladexViewPaths.ImprintPage);
            await viewRepository.Register<LegalNoticePage>(DraladexViewPaths.LegalNoticePage);
            await viewRepository.Register<AppInfoPage>(DraladexViewPaths.AppInfoPage);
            await viewRepository.Register<PersonalDataPage>(DraladexViewPaths.PersonalDataPage);

            // These two page types have no Page suffix, and their path constants carry the same
            // names.
            await viewRepository.Register<LowBatteryInterval>(DraladexViewPaths.LowBatteryInterval);
            await viewRepository.Register<PowerOnDelays>(DraladexViewPaths.PowerOnDelays);
            await viewRepository.Register<HandsFreePage>(DraladexViewPaths.HandsFreePage);
            await viewRepository.Register<BrandWelcomePage>(DraladexViewPaths.BrandWelcomePage);
            await viewRepository.Register<DataSenderDebugPage>(DraladexViewPaths.DataSenderDebugPage);

            await viewRepository.Register<LogSwitchPage>(DraladexViewPaths.LogSwitchPage);

            await viewRepository.Register<PushNotificationDebugPage>(DraladexViewPaths.PushNotificationDebugPage);
            await viewRepository.Register<VideoCallDebugPage>(DraladexViewPaths.VideoCallDebugPage);
            await viewRepository.Register<TelecareConsentPersonalDataPage>(DraladexViewPaths.TelecareConsentPersonalDataPage);

            await viewRepository.Register<PermissionPage>(DraladexViewPaths.PermissionPage);
            await viewRepository.Register<ActiveHealthPage>(DraladexViewPaths.ActiveHealthPage);
            await viewRepository.Register<ConnectionSuccessPage>(DraladexViewPaths.ConnectionSuccessPage);

            await viewRepository.Register<AudioStreamUsage>(DraladexViewPaths.AudioStreamUsage);

            await viewRepository.Register<LoadedAssembliesPage>(DraladexViewPaths.LoadedAssembliesPage);

            await viewRepository.Register<CallControlPage>(DraladexViewPaths.CallControlPage);
            await viewRepository.Register<WellbeingSettingsPage>(DraladexViewPaths.WellbeingSettingsPage);
            await viewRepository.Register<MeasurementUnitSelectionPage>(DraladexViewPaths.MeasurementUnitSelectionPage);
            await viewRepository.Register<ForegroundServiceControlPage>(DraladexViewPaths.ForegroundServiceControlPage);

            await viewRepository.Register<UserRatingRequestDebugPage>(DraladexViewPaths.UserRatingRequestDebugPage);
            await viewRepository.Register<FirmwareUpdateNotificationDebugPage>(DraladexViewPaths.FirmwareUpdateNotificationDebugPage);
            await viewRepository.Register<DataCollectionDebugPage>(DraladexViewPaths.DataCollectionDebugPage);
            await viewRepository.Register<WellbeingDataDebugView>(DraladexViewPaths.WellbeingDataDebugView);

            await viewRepository.Register<ActivateStreamingInformationPage>(DraladexViewPaths.ActivateStreamingInformationPage);

            await viewRepository.Register<TvSoundUnpairingPage>(DraladexViewPaths.TvSoundUnpairingPage);

            // ControlCenterView is routed under the ControlCenterPopup path rather than a path
            // named after the view.
            await viewRepository.Register<ControlCenterView>(DraladexViewPaths.ControlCenterPopup);
            // Component debug pages are added after the app routes, so a route they register with
            // the same path would be the later one.
            await DRALADEX.Core.DebugPages.Startup.RegisterDebugPages(viewRepository);
            // Registered after the component debug pages, so it is the final route added.
            await viewRepository.Register<DataLoggingReadoutDebugPage>(DraladexViewPaths.DataLoggingReadoutDebugPage);
        }

        private static void RegisterViewModels(IServiceCollection serviceCollection)
        {
            // The setup, pairing and program view models are transient, so each resolve builds a
            // new one.
            serviceCollection.AddTransient<SetupSelectionViewModel>();
            serviceCollection.AddTransient<AccessCodePageViewModel>();
            serviceCollection.AddTransient<ManualBrandSelectionViewModel>();
            serviceCollection.AddTransient<QRCodeScanSuccessViewModel>();
            serviceCollection.AddTransient<QRCodeScanFailureViewModel>();
            serviceCollection.AddTransient<QRCodeScanningViewModel>();
            serviceCollection.AddTransient<BlePairingViewModel>();
            serviceCollection.AddTransient<BLEPairingFailedViewModel>();
            serviceCollection.AddTransient<BLENotPairedViewModel>();
            serviceCollection.AddTransient<BLEInstructionsPageViewModel>();
            serviceCollection.AddTransient<DiscoveredDevicesPageViewModel>();
            serviceCollection.AddTransient<HiCategorySelectionViewModel>();
            serviceCollection.AddTransient<AcousticConnectionInstructionViewModel>();
            serviceCollection.AddTransient<AcousticConnectionConfirmationViewModel>();
            serviceCollection.AddTransient<ProgramSelectorViewModel>();
            serviceCollection.AddTransient<UniversalTinnitusConfigurationViewModel>();
            serviceCollection.AddTransient<ProgramConfigurationViewModel>();
            serviceCollection.AddTransient<DirectionalHearingConfigurationViewModel>();
            serviceCollection.AddTransient<TinnitusConfigurationViewModel>();
            // HomeViewModel is a singleton, so its state is kept between resolves, unlike the
            // transient view models around it.
            serviceCollection.AddSingleton<HomeViewModel>();
            serviceCollection.AddTransient<DebugViewModel>();
            serviceCollection.AddTransient<DebugEventsViewModel>();
            // DirectRemoteFittingViewModel and SettingsViewModel are singletons as well.
            serviceCollection.AddSingleton<DirectRemoteFittingViewModel>();
            serviceCollection.AddSingleton<SettingsViewModel>();
            serviceCollection.AddTransient<HearingAidSettingsPageViewModel>();
            serviceCollection.AddTransient<AppSettingsPageViewModel>();
            serviceCollection.AddTransient<WellbeingSettingsPageViewModel>();
            serviceCollection.AddTransient<MeasurementUnitSelectionPageViewModel>();
            serviceCollection.AddTransient<HelpViewModel>();
            serviceCollection.AddTransient<VersionsPageViewModel>();
            serviceCollection.AddTransient<AudioStreamUsageViewModel>();
            serviceCollection.AddTransient<ImprintPageViewModel>();
            serviceCollection.AddTransient<LegalNoticePageViewModel>();
            serviceCollection.AddTransient<AppInfoPageViewModel>();
            serviceCollection.AddTransient<PersonalDataPageViewModel>();
            serviceCollection.AddTransient<BrandWelcomeViewModel>();
            serviceCollection.AddTransient<DataSenderDebugPageViewModel>();
            serviceCollection.AddTransient<LogSwitchPageViewModel>();
            serviceCollection.AddTransient<TelecareConsentPersonalDataViewModel>();
            serviceCollection.AddTransient<PermissionViewModel>();
            serviceCollection.AddTransient<ActiveHealthViewModel>();
            serviceCollection.AddTransient<ConnectionSuccessViewModel>();
            serviceCollection.AddTransient<EnvironmentSwitchDebugViewModel>();
            serviceCollection.AddTransient<LogGeneratorDebugViewModel>();
            serviceCollection.AddTransient<LoadedAssembliesViewModel>();
            // An interface binding placed among the view models, registered as transient.
            serviceCollection.AddTransient<ILoadedAssembliesMetaInformationManager, LoadedAssembliesMetaInformationManager>();
            serviceCollection.AddTransient<ForegroundServiceControlViewModel>();
            // These pages are also added in RegisterViews; the later registration is the one kept.
            serviceCollection.AddTransient<UserRatingRequestDebugPage>();
            serviceCollection.AddTransient<UserRatingRequestDebugViewModel>();
            serviceCollection.AddTransient<FirmwareUpdateNotificationDebugPage>();
            serviceCollection.AddTransient<UserSatisfactionPopupViewModel>();
            serviceCollection.AddTransient<DataCollectionDebugPageViewModel>();
            serviceCollection.AddTransient<WellbeingDataDebugView>();
            serviceCollection.AddTransient<WellbeingDataDebugViewModel>();
            serviceCollection.AddTransient<DataLoggingReadoutDebugViewModel>();
            serviceCollection.AddTransient<SystemVolumeNotificationViewModel>();
            // IBluetoothModeReconnectService is a service binding placed at the end of the view
            // model list.
            serviceCollection.AddTransient<IBluetoothModeReconnectService, BluetoothModeReconnectService>();
        }

        /// <summary>
        /// With no argument the logger starts with no channels.
        /// </summary>
        private static void InitializeLogger(LogChannels logChannels = LogChannels.None)
        {
            // Run passes the channels from IInitializationHelper.GetLogChannel, so the default
            // applies only when this is called without an argument.
            Log.Initialize(logChannels);
        }

        private static void RegisterCloudProgrammerClasses(IServiceCollection serviceCollection)
        {
            // The cloud programmer contribution is a single singleton binding, added before
            // RegisterEssentials.
            serviceCollection.AddSingleton<IRemoteFittingService, RemoteFittingService>();
        }

        private static void RegisterQrCodeClasses(IBasicServiceCollection containerBuilder, IBasicLocator locator)
        {
            QrCode.Init(containerBuilder, locator);
        }

        /// <summary>
        /// Example: an entry titled "Manual Steerable Beam" becomes "Manual Steerable Beam | not
        /// avialable atm".
        /// </summary>
        private static void AddNoAvailableHintToDebugPages(DebugViewItem debugViewItem)
        {
            // Appends a marker to the title, so the entry stays in the list but reads as
            // unavailable.
            debugViewItem.Title = $"{debugViewItem.Title} | not avialable atm";
        }

        /// <summary>
        /// Ties each token provider to its scope name, so requests for a scope use that provider.
        /// It needs IAuthenticationService and both providers to be registered already.
        /// </summary>
        private static void RegisterAuthProvider(IBasicLocator locatorAdapter)
        {
            // Enum.ToString gives the member name, so the two providers are bound to the scope
            // strings "DraladexUseCaseApi" and "Telecare".
            var authenticationService = locatorAdapter.Resolve<IAuthenticationService>();
            authenticationService.RegisterTokenProvider<DraladexUseCaseApiBasicTokenProvider>(AuthenticationScope.DraladexUseCaseApi.ToString());
            authenticationService
                .RegisterTokenProvider<TelecareAuthenticationTokenProvider>(AuthenticationScope.Telecare.ToString());
        }
    }
}
