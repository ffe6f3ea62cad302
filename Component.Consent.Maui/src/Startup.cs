using Component.Consent.Abstraction.Services;
using Component.Consent.Constant;
using Component.Consent.Extensions;
using Component.Consent.Maui.Views;
using Component.Consent.Maui.Views.General.DataCollection;
using Component.Consent.Maui.Views.General.Operational;
using Component.Contracts;
using Component.Core.Navigation;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Consent.Maui;

/// <summary>
/// The consent views: their registration under <see cref="ViewPaths"/> and the request for the
/// fitting country at launch.
/// </summary>
public static class Startup
{
    /// <summary>
    /// The app's provider, as the consent component keeps it.
    /// </summary>
    public static IServiceProvider ServiceProvider => Component.Consent.Startup.ServiceProvider;

    /// <summary>
    /// Registers every consent view at its path.
    /// </summary>
    public static async Task RegisterViews(IViewRepository viewRepository)
    {
        await viewRepository.Register<ConsentManagementSettingsPage>(ViewPaths.ConsentSettings);
        await viewRepository.Register<FeaturePrivacySettingsPage>(ViewPaths.FeaturePrivacySettings);
        await viewRepository.Register<ConsentSwitchPage>(ViewPaths.ConsentSwitchPage);
        await viewRepository.Register<PrivacyNoticePage>(ViewPaths.PrivacyNoticePage);
        await viewRepository.Register<TermsAndConditionsPage>(ViewPaths.TermsAndConditionsPage);
        await viewRepository.Register<LanguageSearchPopUpPage>(ViewPaths.LangaugeSearch);
        await viewRepository.Register<DataCollectionConsentPopUpPage>(ViewPaths.DataCollectionConsentPopUp);
        await viewRepository.Register<DataCollectionConsentPage>(ViewPaths.DataCollectionConsentPage);
        await viewRepository.Register<ThankYouPage>(ViewPaths.DataCollectionThankYouPage);
        await viewRepository.Register<NoProblemPage>(ViewPaths.DataCollectionNoProblemPage);
        await viewRepository.Register<Views.Telecare.ConsentPage>(ViewPaths.OperationalConsentPage);
        await viewRepository.Register<WelcomePage>(ViewPaths.WelcomePage);
        await viewRepository.Register<WebViewPopUpPage>(ViewPaths.WebViewPopUp);
        await viewRepository.Register<DialogAndPopupPage>(ViewPaths.DialogAndPopUp);
        await viewRepository.Register<ToastMessage>(ViewPaths.ToastMessage);
    }

    /// <summary>
    /// Runs the continuation once a fitting country is saved, asking for it on the welcome page
    /// first when there is none.
    /// </summary>
    public static void RequestFittingCountry(Func<Task> onFittingCountrySelected)
    {
        RequestFittingCountryAsync(onFittingCountrySelected).FireAndForgetSafeAsync();
    }

    private static async Task RequestFittingCountryAsync(Func<Task> onFittingCountrySelected)
    {
        if (await ServiceProvider.GetRequiredService<IFittingCountryService>().GetFittingCountry() != null)
        {
            await onFittingCountrySelected();
            return;
        }

        var parameters = new NavigationParameters();
        parameters.Add(StringConstants.OnFittingCountrySelected, onFittingCountrySelected);
        await ServiceProvider.GetRequiredService<INavigationService>().NavigateAsync(ViewPaths.WelcomePage, parameters);
    }
}
