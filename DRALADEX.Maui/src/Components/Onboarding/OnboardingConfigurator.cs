/*
 * Sets up onboarding for a fixed set of brands. It applies onboarding colors, registers three view
 * routes, and then registers the welcome page and the feature-specific onboarding page groups with
 * the onboarding service. Each feature group needs its branding feature toggle plus a runtime
 * condition: digital assistant support and show flag, wellbeing activity, or a telecare pairing.
 * The constructor subscribes to wellbeing and digital assistant state events so those two groups
 * are re-evaluated when that state changes. ConfigureOnboarding does nothing for brands outside
 * the list, but the event handlers do not check the brand list.
 */
using System;
using System.Threading.Tasks;
using Component.Branding.Abstractions;
using Component.Branding.Abstractions.Constants;
using Component.Contracts;
using Component.Contracts.Models;
using Component.DigitalAssistant.Abstractions;
using Component.DigitalAssistant.Facade;
using Component.DigitalAssistant.MAUI;
using Component.Wellbeing.Abstractions.Models;
using Component.Wellbeing.MAUI;
using DRALADEX.Core.Components.Onboarding;
using DRALADEX.Core.Services.Branding;
using DRALADEX.Core.Services.DBManager;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using Component.Wellbeing.Abstractions.Interfaces;
using DRALADEX.Core.Services.Extensions;
using DRALADEX.Core.Views.OnBoarding;
using Component.DigitalAssistant.Abstractions.Interfaces;
using Component.Branding.Abstractions.Enums;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;

namespace DRALADEX.Maui.Components.Onboarding;

internal class OnboardingConfigurator : IOnboardingConfigurator
{
    private readonly IViewRepository _viewRepository;
    private readonly IColorRepository _colorRepository;
    private readonly IConfigurationManager _configurationManager;
    private readonly IOnboardingService _onboardingService;
    private readonly IDigitalAssistantFacade _digitalAssistantFacade;
    private readonly IFoundationConfigurationManager _foundationConfigurationManager;
    private readonly IWellbeingComponentStateHandler _wellbeingComponentStateHandler;
    private readonly IDigitalAssistantComponentStateHandler _digitalAssistantComponentStateHandler;
    public IBrandingService _brandingService { get; }

    /// <summary>
    /// Brand allow-list checked by both ConfigureOnboarding and RegisterOnboardingPages; adding a
    /// brand here turns on colors, views and pages for it.
    /// </summary>
    private static readonly AppRecord[] OnboardingSupportedBrands = new AppRecord[]
    {
        AppRecord.Resound,
        AppRecord.Beltone,
        AppRecord.Interton,
        AppRecord.Tru,
    };

    public OnboardingConfigurator(
        IViewRepository viewRepository,
        IColorRepository colorRepository,
        IConfigurationManager configurationManager,
        IOnboardingService onboardingService,
        IDigitalAssistantFacade digitalAssistantFacade,
        IFoundationConfigurationManager foundationConfigurationManager,
        IWellbeingComponentStateHandler wellbeingComponentStateHandler,
        IDigitalAssistantComponentStateHandler digitalAssistantComponentStateHandler,
        IBrandingService brandingService)
    {
        _viewRepository = viewRepository;
        _colorRepository = colorRepository;
        _configurationManager = configurationManager;
        _foundationConfigurationManager = foundationConfigurationManager;
        _onboardingService = onboardingService;
        _digitalAssistantFacade = digitalAssistantFacade;
        _wellbeingComponentStateHandler = wellbeingComponentStateHandler;
        _digitalAssistantComponentStateHandler = digitalAssistantComponentStateHandler;
        _brandingService = brandingService;

        // These events let the wellbeing and digital assistant pages be registered after startup,
        // once their state changes; each event re-runs only its own feature's check.
        _wellbeingComponentStateHandler.IsActiveChanged += OnWellbeingIsActiveChange;
        _digitalAssistantComponentStateHandler.NotifyDigitalAssistantSupport += OnNotifyDigitalAssistantSupport;
    }

    /// <summary>
    /// Colors and views are set up before pages, and the page routes registered later are the same
    /// strings as the view routes registered here.
    /// </summary>
    public async Task ConfigureOnboarding()
    {
        if (IsOnboardingSupportedBrand())
        {
            ColorConfigurator.ConfigureOnboardingColors(_colorRepository, _configurationManager);

            await RegisterOnboardingViews();
            await RegisterOnboardingPages();
        }
    }

    private bool IsOnboardingSupportedBrand()
    {
        return Array.Exists(OnboardingSupportedBrands, appRecord => appRecord == _configurationManager.AppRecord);
    }

    private async Task RegisterOnboardingViews()
    {
        await _viewRepository.Register<IntroductionView>("/onboarding/introduction");
        await _viewRepository.Register<GeneralOnBoardingView>("/onboarding/general");
        await _viewRepository.Register<TeleCareOnBoardingView>("/onboarding/teleCare");
    }

    /// <summary>
    /// The method is public and re-checks the brand itself, so it can be called on its own; when
    /// called from ConfigureOnboarding the check simply repeats. The order fixes the registration
    /// sequence: welcome page, general, digital assistant, wellbeing, telecare.
    /// </summary>
    public async Task RegisterOnboardingPages()
    {
        if (IsOnboardingSupportedBrand())
        {
            await EnableOnboardingIntroductionPage();
            await EnableGeneralOnboarding();
            await EnableDigitalAssistantOnboarding();
            await EnableWellbeingOnboarding();
            await EnableTeleCareOnboarding();
        }
    }

    /// <summary>
    /// Event handlers return void, so the async work runs detached from the code that raised the
    /// event; the event arguments are not read, and the current state is queried again.
    /// </summary>
    private async void OnWellbeingIsActiveChange(object? sender, IsActiveChangedEventArgs e)
    {
        await EnableWellbeingOnboarding();
    }

    /// <summary>
    /// Same pattern: the arguments are ignored and all three digital assistant conditions are
    /// queried again.
    /// </summary>
    private async void OnNotifyDigitalAssistantSupport(object? sender, DigitalAssistantSupportedEventArgs e)
    {
        await EnableDigitalAssistantOnboarding();
    }

    private async Task EnableOnboardingIntroductionPage()
    {
        await _onboardingService.RegisterWelcomePage("/onboarding/introduction");
    }

    private async Task EnableGeneralOnboarding()
    {
        await _onboardingService.RegisterOnboardingPages("AppGeneral", new[] { "/onboarding/general" });
    }

    private async Task EnableDigitalAssistantOnboarding()
    {
        var isDigitalAssistantEnabled = await GetFeatureStatus(ToggleFeatureConstantKeys.DigitalAssistant);
        var shouldShow = await _digitalAssistantFacade.ShouldShowOnboarding();
        var isDigitalAssistantSupported = await _digitalAssistantComponentStateHandler.IsDigitalAssistantSupported();
        // All three queries are awaited before this test, so each one runs even when an earlier
        // one is false; for example, toggle enabled and supported but ShouldShowOnboarding false
        // registers nothing.
        if (isDigitalAssistantEnabled && isDigitalAssistantSupported && shouldShow)
        {
            await Component.DigitalAssistant.MAUI.Startup.RegisterDigitalAssistantOnboarding(_onboardingService);
        }
    }

    private async Task EnableWellbeingOnboarding()
    {
        var isWellbeingEnabled = await GetFeatureStatus(ToggleFeatureConstantKeys.Wellbeing);
        // The active-state query is skipped when the toggle is off, so the variable ends up as
        // toggle and active, and both must be true to register.
        if(isWellbeingEnabled)
        {
            isWellbeingEnabled = await _wellbeingComponentStateHandler.IsActive();
        }
        if (isWellbeingEnabled)
        {
            await Component.Wellbeing.MAUI.Startup.RegisterWellbeingOnboarding(_onboardingService);
        }
    }

    private async Task EnableTeleCareOnboarding()
    {
        var isTelecareEnabled = await GetFeatureStatus(ToggleFeatureConstantKeys.Telecare);
        var pairingType = _foundationConfigurationManager.PairingType;
        // Telecare pages need both the toggle and a pairing type that IsTelecarePairing accepts.
        if (isTelecareEnabled && pairingType.IsTelecarePairing())
        {
            await _onboardingService.RegisterOnboardingPages("TeleCare", new[] { "/onboarding/teleCare" });
        }
    }

    private async Task<bool> GetFeatureStatus(string featureName)
    {
        // Any status other than FeatureStatus.Enabled counts as off.
        return await _brandingService.GetFeatureStatus(featureName) == FeatureStatus.Enabled;
    }
}
