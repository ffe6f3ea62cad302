using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Telecare.AsyncRemoteFitting.Contracts;
using Component.Telecare.AsyncRemoteFitting.Models;
using Component.Telecare.AsyncRemoteFitting.Utils;

namespace Component.Telecare.AsyncRemoteFitting.ViewModels;

/// <summary>
/// Tells why the remote fitting stopped and leads back to the controls.
/// </summary>
public partial class ErrorViewModel : ObservableObject, INavigableTo
{
    private readonly IAsyncRemoteFittingActionService _asyncRemoteFittingActionService;

    [ObservableProperty]
    private string _localizedMessageKey;

    [ObservableProperty]
    private string _confirmButtonText;

    public ErrorViewModel(ILocalizationService localizationService, IAsyncRemoteFittingActionService asyncRemoteFittingActionService)
    {
        _asyncRemoteFittingActionService = asyncRemoteFittingActionService;
        _confirmButtonText = localizationService.GetLocalizedString(LocalizationKeys.ArfErrorPageButtonText);
    }

    public Task OnNavigatingTo(INavigationParameters parameters) => Task.CompletedTask;

    /// <summary>
    /// Shows the message of the "ErrorType" parameter; without one, the unknown error's.
    /// </summary>
    public Task OnNavigatedTo(INavigationParameters parameters)
    {
        var errorType = ErrorType.Unknown;
        parameters?.TryGetValue("ErrorType", out errorType);
        LocalizedMessageKey = ErrorMapping.GetErrorMessage(errorType);
        return Task.CompletedTask;
    }

    [RelayCommand]
    private Task Confirm() => _asyncRemoteFittingActionService.NavigateToPostFittingPageAsync();
}
