using System.Threading.Tasks;
using Component.Command;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Services;
using Component.Consent.Constant;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.Models;

namespace Component.Consent.ViewModels.DataCollection;

/// <summary>
/// The page after a data-collection answer: thanks for consenting or confirms the decline. Closing
/// ends the consent request with that answer.
/// </summary>
public class DataCollectionViewModel : INavigableTo
{
    private readonly IConsentNavigationService _consentNavigationService;
    private readonly ILocalizationService _localizationService;
    private ConsentStatus _consentStatus;

    public DataCollectionViewModel(IConsentNavigationService consentNavigationService, ILocalizationService localizationService)
    {
        _consentNavigationService = consentNavigationService;
        _localizationService = localizationService;
        CloseCommand = new AsyncCommand(_ => _consentNavigationService.CompleteConsentAsync(_consentStatus));
    }

    public string Title => _localizationService.GetLocalizedString("DataCollection_Title");

    public string DeclineTitle => _localizationService.GetLocalizedString(nameof(DeclineTitle));

    public string DeclineDetailsText => _localizationService.GetLocalizedString(nameof(DeclineDetailsText));

    public string ThankYou => _localizationService.GetLocalizedString(nameof(ThankYou));

    public string Close => _localizationService.GetLocalizedString(nameof(Close));

    /// <summary>
    /// Its parameter is the page being closed.
    /// </summary>
    public IAsyncCommand CloseCommand { get; }

    public Task OnNavigatingTo(INavigationParameters parameters) => Task.CompletedTask;

    public Task OnNavigatedTo(INavigationParameters parameters)
    {
        _consentStatus = parameters.GetValue<ConsentStatus>(StringConstants.ConsentStatus);
        return Task.CompletedTask;
    }
}
