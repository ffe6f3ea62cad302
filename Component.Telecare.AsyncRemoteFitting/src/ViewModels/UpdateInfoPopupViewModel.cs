using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Component.Contracts;
using Component.Core.Navigation;
using Component.Telecare.AsyncRemoteFitting.Contracts;
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Models;
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility.Interfaces;
using Microsoft.Maui.Controls;

namespace Component.Telecare.AsyncRemoteFitting.ViewModels;

/// <summary>
/// The popup of the update page. As the update popup, confirming checks the fitting's
/// preconditions and opens the remote tuning page, or the error page when one fails. As the dismiss
/// popup, confirming continues with the update and cancelling leaves it for later.
/// </summary>
public partial class UpdateInfoPopupViewModel : ObservableObject
{
    private readonly IPopupNavigationService _popupNavigationService;
    private readonly INavigationService _navigationService;
    private readonly IPreconditionsChainProvider _preconditionsChainProvider;
    private readonly IAsyncFittingDataCollectionService _asyncFittingDataCollectionService;
    private readonly IAsyncRemoteFittingActionService _asyncRemoteFittingActionService;
    private readonly ILocalizationService _localizationService;
    private bool _isUpdatePopup;

    [ObservableProperty]
    private string _title;

    [ObservableProperty]
    private string _message;

    [ObservableProperty]
    private string _message2;

    [ObservableProperty]
    private bool _isMessage2Visible;

    [ObservableProperty]
    private StackOrientation _buttonLayout;

    [ObservableProperty]
    private string _cancelButtonText;

    [ObservableProperty]
    private bool _isCancelButtonVisible;

    [ObservableProperty]
    private string _confirmButtonText;

    public UpdateInfoPopupViewModel(
        IPopupNavigationService popupNavigationService,
        INavigationService navigationService,
        IPreconditionsChainProvider preconditionsChainProvider,
        IAsyncFittingDataCollectionService asyncFittingDataCollectionService,
        IAsyncRemoteFittingActionService asyncRemoteFittingActionService,
        ILocalizationService localizationService)
    {
        _popupNavigationService = popupNavigationService;
        _navigationService = navigationService;
        _preconditionsChainProvider = preconditionsChainProvider;
        _asyncFittingDataCollectionService = asyncFittingDataCollectionService;
        _asyncRemoteFittingActionService = asyncRemoteFittingActionService;
        _localizationService = localizationService;
    }

    /// <summary>
    /// Fills the popup as the one that starts the update.
    /// </summary>
    public void ShowAsUpdatePopup()
    {
        _isUpdatePopup = true;
        Fill(LocalizationKeys.ArfUpdateHaSettingTitle, LocalizationKeys.ArfUpdateHaSettingMessage1, LocalizationKeys.ArfUpdateHaSettingMessage2,
            LocalizationKeys.Cancel, LocalizationKeys.ArfUpdateButtonText, StackOrientation.Horizontal);
    }

    /// <summary>
    /// Fills the popup as the one asking whether to leave the update for later.
    /// </summary>
    public void ShowAsDismissPopup()
    {
        _isUpdatePopup = false;
        Fill(LocalizationKeys.ArfDismissUpdateTitle, LocalizationKeys.ArfDismissUpdateMessage1, LocalizationKeys.ArfDismissUpdateMessage2,
            LocalizationKeys.ArfUpdateLaterButtonText, LocalizationKeys.ArfContinueUpdatingButtonText, StackOrientation.Vertical);
    }

    [RelayCommand]
    private async Task Cancel()
    {
        await _popupNavigationService.RemovePopupAsync();
        if (!_isUpdatePopup)
        {
            await _asyncFittingDataCollectionService.TrackFittingData(new Dictionary<string, object>
            {
                { DataTrackingFieldNames.IsFittingUpdatedLater, true }
            });
            await _asyncRemoteFittingActionService.NavigateToPostFittingPageAsync();
        }
    }

    [RelayCommand]
    private async Task Confirm()
    {
        await _popupNavigationService.RemovePopupAsync();
        if (!_isUpdatePopup)
        {
            return;
        }

        var preconditionsContext = new PreconditionsContext();
        if (await _preconditionsChainProvider.CreateFittingPreconditionsChain().Handle(preconditionsContext))
        {
            await _navigationService.NavigateAsync(NavigationPaths.AsyncRemoteTuningPage,
                new NavigationParameters { { "PreconditionsContext", preconditionsContext } });
        }
        else
        {
            await _navigationService.NavigateAsync(NavigationPaths.ErrorPage,
                new NavigationParameters { { "ErrorType", preconditionsContext.ErrorType } });
        }
    }

    private void Fill(string titleKey, string messageKey, string message2Key, string cancelKey, string confirmKey, StackOrientation buttonLayout)
    {
        Title = _localizationService.GetLocalizedString(titleKey);
        Message = _localizationService.GetLocalizedString(messageKey);
        Message2 = _localizationService.GetLocalizedString(message2Key);
        IsMessage2Visible = !string.IsNullOrEmpty(Message2);
        CancelButtonText = _localizationService.GetLocalizedString(cancelKey);
        IsCancelButtonVisible = true;
        ConfirmButtonText = _localizationService.GetLocalizedString(confirmKey);
        ButtonLayout = buttonLayout;
    }
}
