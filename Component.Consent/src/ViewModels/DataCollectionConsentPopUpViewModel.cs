using System.Drawing;
using System.Threading.Tasks;
using Component.Command;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Commands;

namespace Component.Consent.ViewModels;

/// <summary>
/// The notification asking to share data: sharing opens the data-collection consent, closing
/// declines it.
/// </summary>
public class DataCollectionConsentPopUpViewModel
{
    private readonly IPopupNavigationService _popupNavigationService;
    private readonly IConsentService _consentService;
    private readonly string _featureKey;

    public DataCollectionConsentPopUpViewModel(IPopupNavigationService popupNavigationService, IConsentService consentService,
        string featureKey, string notificationText)
    {
        _popupNavigationService = popupNavigationService;
        _consentService = consentService;
        _featureKey = featureKey;
        NotificationText = notificationText;
        DeniededCommand = new AsyncCommand(_ => Decline());
        DataSharingClickedCommand = new AsyncCommand(_ => Share());
    }

    public string NotificationText { get; }

    public Color BackgroundColor { get; set; } = Color.White;

    public IAsyncCommand DeniededCommand { get; }

    public IAsyncCommand DataSharingClickedCommand { get; }

    private async Task Decline()
    {
        await _popupNavigationService.RemovePopupAsync();
        await _consentService.UpdateDataCollectionConsent(_featureKey, ConsentStatus.Declined);
    }

    private async Task Share()
    {
        await _popupNavigationService.RemovePopupAsync();
        await _consentService.RequestDataCollectionConsentFromUser(_featureKey);
    }
}
