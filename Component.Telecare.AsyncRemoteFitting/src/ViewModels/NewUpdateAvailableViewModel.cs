using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Telecare.AsyncRemoteFitting.Models;

namespace Component.Telecare.AsyncRemoteFitting.ViewModels;

/// <summary>
/// The page announcing a new fitting: it opens the update popup, or, when the page came from a
/// notification, the popup asking whether to update later.
/// </summary>
public partial class NewUpdateAvailableViewModel : ObservableObject, INavigableTo
{
    private readonly IPopupNavigationService _popupNavigationService;
    private readonly UpdateInfoPopupViewModel _updateInfoPopupViewModel;

    [ObservableProperty]
    private bool _isNavigatedByNotification;

    public NewUpdateAvailableViewModel(IPopupNavigationService popupNavigationService, UpdateInfoPopupViewModel updateInfoPopupViewModel)
    {
        _popupNavigationService = popupNavigationService;
        _updateInfoPopupViewModel = updateInfoPopupViewModel;
    }

    public Task OnNavigatingTo(INavigationParameters parameters) => Task.CompletedTask;

    /// <summary>
    /// Reads the "NavigationSource" parameter.
    /// </summary>
    public Task OnNavigatedTo(INavigationParameters parameters)
    {
        IsNavigatedByNotification = parameters != null &&
                                    parameters.TryGetValue("NavigationSource", out NavigationSource navigationSource) &&
                                    navigationSource == NavigationSource.Notification;
        return Task.CompletedTask;
    }

    [RelayCommand]
    private async Task ShowUpdatePopup()
    {
        _updateInfoPopupViewModel.ShowAsUpdatePopup();
        await _popupNavigationService.ShowPopupAsync(NavigationPaths.UpdatePopUpPage, _updateInfoPopupViewModel);
    }

    [RelayCommand]
    private async Task ShowDismissDialog()
    {
        _updateInfoPopupViewModel.ShowAsDismissPopup();
        await _popupNavigationService.ShowPopupAsync(NavigationPaths.UpdatePopUpPage, _updateInfoPopupViewModel);
    }
}
