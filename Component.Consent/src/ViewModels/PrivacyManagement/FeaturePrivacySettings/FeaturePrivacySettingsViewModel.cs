using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Component.Command;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Services;
using Component.Consent.Constant;
using Component.Consent.Models;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.Models;
using Component.Core.Navigation;

namespace Component.Consent.ViewModels.PrivacyManagement.FeaturePrivacySettings;

/// <summary>
/// One feature's privacy settings: its data collection with the current status; tapping it opens
/// the consent switch.
/// </summary>
public class FeaturePrivacySettingsViewModel : INavigableTo
{
    private readonly IConsentService _consentService;
    private readonly ILocalizationService _localizationService;

    public FeaturePrivacySettingsViewModel(IConsentService consentService, IConsentManagementService consentManagementService,
        ILocalizationService localizationService)
    {
        _consentService = consentService;
        _localizationService = localizationService;
        ItemTappedCommand = new AsyncCommand<SettingsItemData>(item =>
        {
            var parameters = new NavigationParameters();
            parameters.Add(StringConstants.FeatureKey, item.FeatureKey);
            return consentManagementService.ManageConsentStatus(item.FeatureKey, parameters);
        });
    }

    public string PageHeaderText => _localizationService.GetLocalizedString(nameof(PageHeaderText));

    public string FeatureKey { get; private set; }

    public ObservableCollection<SettingsItemData> FeaturePrivacySettingsItems { get; set; } = new();

    public SettingsItemData SelectedItem { get; set; }

    public IAsyncCommand<SettingsItemData> ItemTappedCommand { get; }

    /// <summary>
    /// Coming back to the page keeps its feature and shows its status anew. Data collection cannot
    /// be changed where the fitting country blacklists it.
    /// </summary>
    public async Task OnNavigatingTo(INavigationParameters parameters)
    {
        if (parameters != null)
        {
            FeatureKey = parameters.GetValue<string>(StringConstants.FeatureKey);
        }

        var status = await _consentService.GetDataCollectionConsentStatus(FeatureKey);
        FeaturePrivacySettingsItems.Clear();
        FeaturePrivacySettingsItems.Add(new SettingsItemData
        {
            FeatureKey = FeatureKey,
            Title = _localizationService.GetLocalizedString("DataCollection_Title"),
            Content = _localizationService.GetLocalizedString(status.ToString()),
            IsEnabled = status != ConsentStatus.Blacklisted
        });
    }

    public Task OnNavigatedTo(INavigationParameters parameters) => Task.CompletedTask;
}
