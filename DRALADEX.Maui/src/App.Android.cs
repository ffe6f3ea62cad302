/*
 * Builds the MAUI application object. The constructor wires up shared components on the static
 * DryIoc Container, resolves its services from BasicLocator, applies localization, starts the
 * launch flow and subscribes to digital-assistant notifications and configuration changes. The
 * order matters: the fields are filled in ResolveContainerObjects, and only then used by
 * SetLocalization, ShowLaunchPage and the ConfigurationChanged subscription. OnStart and OnResume
 * forward to ApplicationLifecycle and push feature-tracking data. OnSleep also stores the title of
 * the selected drawer item.
 */
using Component.Benchmark;
using Component.Branding;
using Component.Branding.Abstractions;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;
using Component.Branding.Abstractions.Enums;
using Component.Contracts;
using Component.Contracts.Models;
using Component.DigitalAssistant.Abstractions.Interfaces;
using CommunityToolkit.Mvvm.Messaging;
using DryIoc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using DRALADEX.Core;
using DRALADEX.Core.Components.Contracts.Services;
using DRALADEX.Core.Interfaces.Services.Managers;
using DRALADEX.Core.Services;
using DRALADEX.Core.Services.FitPacketTracking;
using DRALADEX.Core.Services.Localization;
using DRALADEX.Core.Services.RemoteFitting;
using DRALADEX.Core.Services.SendLogs;
using DRALADEX.Core.Services.Utilities;
using DRALADEX.Maui.Components;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Locator.Basic;
using static DRALADEX.Core.EnumTypes;

namespace DRALADEX.Maui
{
    public partial class App : Application, ICurrentPageProvider
    {
        IAppLaunchManager _appLaunchManager;
        ApplicationLifecycle _applicationLifecycle;
        /// <summary>
        /// Receives the AppStart event built in TrackAppStartData.
        /// </summary>
        RENBEVIA.Foundation.Logger.IAppCenterTracker _appCenterTracker;
        Microsoft.Maui.Devices.IDeviceInfo _deviceInfo;
        private IInitializationHelper _initializationHelper;

        private IUiThreadService _uiThreadService;
        private IDigitalAssistantNavigator _digitalAssistantNavigator;
        private IConfigurationService _configurationService;
        private Component.Consent.Abstraction.IFeatureTrackingService _featureTrackingService;

        /// <summary>
        /// Compared with the brand display name in RequestNotificationPermission, so private-label
        /// builds still ask for notification permission when Telecare is off.
        /// </summary>
        private const string defaultPrivateLabelBrand = "DefaultPrivateLabel";
        /// <summary>
        /// Last sub-brand seen by OnConfigurationChanged. It is static and starts as null, so the
        /// first sub-brand value reported always counts as a change.
        /// </summary>
        private static string SubBrandKey;

        public static bool IsTaskRemovedFromForgroundService;

        public static App Instance { get; private set; }

        public static object UiParent { get; set; }

        /// <summary>
        /// Implements ICurrentPageProvider. Nothing in this class assigns it.
        /// </summary>
        public ContentPage CurrentPage { set; get; }

        /// <summary>
        /// Read in the constructor, so it must be assigned before the App is constructed.
        /// </summary>
        public static DryIoc.IContainer Container { get; set; }

        /// <summary>
        /// Startup order matters. Component registration and the resource dictionary registration
        /// happen before ResolveContainerObjects, and the resolved fields are used right after it.
        /// </summary>
        public App()
        {
            InitializeComponent();
            App.Instance = this;
            Component.Benchmark.Startup.Configure(Container);
            InitializeSendLogFeature();

            Container.IsRegistered<ResourceDictionary>();
            Container.RegisterInstance(Resources);

            // Register all the external components such as Telecare etc..
            DRALADEX.Maui.Components.ComponentsStartup.Configure(Container);
            Component.Branding.Maui.Startup.Apply();

            DRALADEX.Maui.Components.ComponentsStartup.RegisterResourceDictionary(Container, Resources);
            ResolveContainerObjects();
            _initializationHelper.SetLocalization();
            ShowLaunchPage();

            RegisterForDALocalNotification();
            _configurationService.ConfigurationChanged += OnConfigurationChanged;
        }

        /// <summary>
        /// Re-registers the Telecare resource dictionary only when the event carries a sub-brand
        /// that differs from the cached one. For example, if the cached value is "A", an event with
        /// "A" does nothing, while "B" stores "B" and re-registers.
        /// </summary>
        private void OnConfigurationChanged(object sender, ConfigurationChangedEventArgs e)
        {
            if (e.TryGetValue(ConfigurationKeys.SubBrandKey, out string subBrand))
            {
                if (App.SubBrandKey != subBrand)
                {
                    App.SubBrandKey = subBrand;
                    ComponentsStartup.RegisterTelecareResourceDictionary(Container);
                }
            }
        }

        /// <summary>
        /// The messenger holds the App weakly under the token "DA_Local_Notification". The handler
        /// gets the recipient as a parameter, so the lambda does not capture this.
        /// </summary>
        private void RegisterForDALocalNotification()
        {
            WeakReferenceMessenger.Default.Register<App, string, string>(this, "DA_Local_Notification", (app, request) => app.HandleLocalDaNotifications(null, request));
        }
        /// <summary>
        /// The request is JSON for a LocalNotificationRequest. A null result or empty ReturningData
        /// ends here without navigating. Otherwise the navigation is marshalled onto the UI thread.
        /// </summary>
        private void HandleLocalDaNotifications(object sender, string request)
        {
            var notificationRequest = JsonConvert.DeserializeObject<LocalNotificationRequest>(request);
            if (!string.IsNullOrEmpty(notificationRequest?.ReturningData))
            {
                _uiThreadService.ExecuteOnUiThread(async () => await _digitalAssistantNavigator.NavigateToDigitalAssistantFromNotification(notificationRequest?.ReturningData));
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA1806:Do not ignore method results", Justification = "Startup Color updates")]
        private void UpdateStatusbarColor(DryIoc.IContainer container)
        {
            // Resolves the status bar manager from the given container and applies its colour.
            container.GetService<DRALADEX.Core.Views.CustomControls.IStatusBarColorManager>().UpdateStatusBarColor();
        }

        /// <summary>
        /// Activates the send-log feature through BasicLocator. It is static and called from the
        /// constructor before ResolveContainerObjects, so it does not depend on the instance
        /// fields.
        /// </summary>
        private static void InitializeSendLogFeature()
        {
            var locatorService = BasicLocator.CurrentBasic;
            var sendLogFeature = locatorService.Resolve<ISendLogFeature>();
            sendLogFeature.Activate();
        }

        /// <summary>
        /// The launch sequence runs only inside the callback given to RequestFittingCountry.
        /// DisplayNotifications is started without awaiting, so the alpha warning and permission
        /// request are not ordered against that callback.
        /// </summary>
        public void ShowLaunchPage()
        {
            Component.Consent.Maui.Startup.RequestFittingCountry(async () => {
                await _appLaunchManager.InitiateLaunchSequence();
            });
            DisplayNotifications().FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Within this task, the permission request waits until ShowAlphaWarning completes.
        /// </summary>
        private async Task DisplayNotifications()
        {
            await _appLaunchManager.ShowAlphaWarning();
            await RequestNotificationPermission();
        }

        /// <summary>
        /// The Telecare feature status is fetched on every platform, but the permission is
        /// requested only on Android, and then only if Telecare is enabled or the brand is the
        /// default private label.
        /// </summary>
        private async Task RequestNotificationPermission()
        {
            var brandingService = BasicLocator.CurrentBasic.Resolve<IBrandingService>();
            var featureStatus = await brandingService.GetFeatureStatus(Component.Branding.Abstractions.Constants.ToggleFeatureConstantKeys.Telecare);
            bool isTelecareEnabled = featureStatus == FeatureStatus.Enabled;

            if (RTAppData.ApplicationPlatform == MobilePlatform.Android)
            {
                var brandInfo = await brandingService.GetBrandInfo();
                if (isTelecareEnabled || brandInfo.BrandDisplayName == defaultPrivateLabelBrand)
                {
                    BasicLocator.CurrentBasic.Resolve<DRALADEX.Core.Services.Managers.INotificationPermissionManager>().RequestNotificationPermission();
                }
            }
        }

        /// <summary>
        /// Fills the fields the rest of the class depends on.
        /// </summary>
        private void ResolveContainerObjects()
        {
            _initializationHelper = BasicLocator.CurrentBasic.CreateInstance<IInitializationHelper>();
            _appLaunchManager = BasicLocator.CurrentBasic.CreateInstance<IAppLaunchManager>();
            _appCenterTracker = BasicLocator.CurrentBasic.Resolve<RENBEVIA.Foundation.Logger.IAppCenterTracker>();
            _deviceInfo = BasicLocator.CurrentBasic.Resolve<Microsoft.Maui.Devices.IDeviceInfo>();
            // The field has the concrete type, so the registered IApplicationLifecycle must be an
            // ApplicationLifecycle for the lifecycle overrides to reach it.
            _applicationLifecycle = BasicLocator.CurrentBasic.Resolve<IApplicationLifecycle>() as ApplicationLifecycle;
            // These results are not kept. The calls are made only for the resolution itself.
            BasicLocator.CurrentBasic.Resolve<IAppRatingService>();
            BasicLocator.CurrentBasic.Resolve<FitPacketTrackingService>();
            BasicLocator.CurrentBasic.Resolve<DirectRemoteFittingService>();
            BasicLocator.CurrentBasic.Resolve<IHearingAidContextProvider>();
            _uiThreadService = BasicLocator.CurrentBasic.Resolve<IUiThreadService>();
            _digitalAssistantNavigator = BasicLocator.CurrentBasic.Resolve<IDigitalAssistantNavigator>();
            _configurationService = BasicLocator.CurrentBasic.Resolve<IConfigurationService>();
            _featureTrackingService = BasicLocator.CurrentBasic.Resolve<Component.Consent.Abstraction.IFeatureTrackingService>();
        }

        /// <summary>
        /// Each start and resume sends feature-tracking data without awaiting it.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            _applicationLifecycle.OnStart();
            _featureTrackingService.SendDataToRemote(false).FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Sends an AppStart event carrying the current language code and the device OS version
        /// string.
        /// </summary>
        private void TrackAppStartData()
        {
            var localizationLocator = BasicLocator.CurrentBasic.Resolve<ILocalizationManager>();
            string appLanguage = localizationLocator.GetCurrentLanguageCode();

            var dict = new System.Collections.Generic.Dictionary<string, string>()
            {
                {DRALADEX.Core.Models.DataTracking.DataTrackingName.AppLanguage , appLanguage},
                {DRALADEX.Core.Models.DataTracking.DataTrackingName.OsVersion , _deviceInfo.VersionString}
            };
            _appCenterTracker.TrackEvents(DRALADEX.Core.Models.DataTracking.DataTrackingEventType.AppStart, dict);
        }

        /// <summary>
        /// The drawer item title is saved only when the main page is a MainDrawerPage bound to a
        /// MainDrawerPageViewModel and an item is selected. Otherwise the stored preference keeps
        /// its previous value.
        /// </summary>
        protected override void OnSleep()
        {
            _applicationLifecycle.OnSleep();
            if (Application.Current.MainPage is DRALADEX.Navigation.MainDrawer.MainDrawerPage masterDetailPage && masterDetailPage.BindingContext is DRALADEX.Navigation.MainDrawer.MainDrawerPageViewModel mainDrawerPageViewModel)
            {
                var selectedMasterPageItem = mainDrawerPageViewModel.MasterPageViewModel.SelectedItem;

                if (selectedMasterPageItem is not null)
                {
                    Microsoft.Maui.Storage.Preferences.Set("SelectedDrawerItem", selectedMasterPageItem.Title);
                }
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            _applicationLifecycle.OnResume();
            _featureTrackingService.SendDataToRemote(false).FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Does nothing if MauiProgram.serviceProvider is null. GetRequiredService throws if
        /// IDeviceSettingsManager is not registered.
        /// </summary>
        private static void SetFontScale()
        {
            MauiProgram.serviceProvider?.GetRequiredService<IDeviceSettingsManager>()?.SetFontScale();
        }
    }

}
