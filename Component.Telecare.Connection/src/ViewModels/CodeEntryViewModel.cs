using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Component.Contracts;
using Component.Telecare.Connection.Models;

namespace Component.Telecare.Connection.ViewModels;

/// <summary>
/// The code entry page: two three-digit halves of the professional's code.
/// </summary>
public partial class CodeEntryViewModel(IEntryPointService entryPointService, ISpecificServiceFactory specificServiceFactory,
    ICancelTelecareConnectionService cancelTelecareConnectionService, IPopupNavigationService popupNavigationService) : ObservableObject
{
    private const int HalfCodeLength = 3;

    [ObservableProperty]
    private string _leftEntryText;

    [ObservableProperty]
    private string _rightEntryText;

    [ObservableProperty]
    private bool _okButtonEnabled;

    /// <summary>
    /// Enables OK once both halves are complete.
    /// </summary>
    public void SetOkButtonState()
    {
        OkButtonEnabled = LeftEntryText?.Length == HalfCodeLength && RightEntryText?.Length == HalfCodeLength;
    }

    [RelayCommand]
    private async Task ConnectToTelecare()
    {
        await entryPointService.Start(specificServiceFactory.CreateStrategy(TelecareConnectionWay.ViaCode, LeftEntryText + RightEntryText));
    }

    [RelayCommand]
    private async Task SkipTelecareConnection()
    {
        await cancelTelecareConnectionService.DeclineConsentAndNavigate();
    }

    [RelayCommand]
    private async Task SelectEnvironment()
    {
        await popupNavigationService.ShowPopupAsync(NavigationPaths.EnvironmentSelection);
    }
}
