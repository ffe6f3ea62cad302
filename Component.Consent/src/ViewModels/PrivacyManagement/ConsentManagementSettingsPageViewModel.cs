using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Component.Command;
using Component.Consent.Abstraction.Services;
using Component.Consent.Models;
using Component.Consent.Repositories;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.Models;

namespace Component.Consent.ViewModels.PrivacyManagement;

/// <summary>
/// Lists every registered feature; tapping one opens its privacy settings.
/// </summary>
public class ConsentManagementSettingsPageViewModel : INavigableTo
{
    private readonly ConfigurationRepository _configurationRepository;
    private readonly ILocalizationService _localizationService;

    internal ConsentManagementSettingsPageViewModel(ConfigurationRepository configurationRepository, IConsentManagementService consentManagementService,
        ILocalizationService localizationService)
    {
        _configurationRepository = configurationRepository;
        _localizationService = localizationService;
        ItemTappedCommand = new AsyncCommand<SettingsItemData>(item => consentManagementService.ManageConsents(item.FeatureKey));
    }

    public string PageHeaderText => _localizationService.GetLocalizedString(nameof(PageHeaderText));

    public ObservableCollection<SettingsItemData> ConsentSettingsItems { get; } = new();

    public IAsyncCommand<SettingsItemData> ItemTappedCommand { get; }

    public Task OnNavigatingTo(INavigationParameters parameters)
    {
        ConsentSettingsItems.Clear();
        foreach (var featureKey in _configurationRepository.FeatureKeys)
        {
            ConsentSettingsItems.Add(new SettingsItemData { FeatureKey = featureKey, Title = _localizationService.GetLocalizedString($"{featureKey}_Title"), IsEnabled = true });
        }

        return Task.CompletedTask;
    }

    public Task OnNavigatedTo(INavigationParameters parameters) => Task.CompletedTask;
}
