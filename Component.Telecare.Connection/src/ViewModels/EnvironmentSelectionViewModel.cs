/*
 * Lets the user pick the backend environment from a list of the enum's names and stores the choice
 * in configuration. Setting SelectedEnvironment runs the change hook, which saves the parsed
 * environment and then closes the popup. OnNavigatedTo preloads the current value without
 * triggering that save.
 */
using AsyncAwaitBestPractices;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Component.Contracts;
using Component.Contracts.Models;
using Environment = Component.Contracts.Models.Environment;

namespace Component.Telecare.Connection.ViewModels;

public partial class EnvironmentSelectionViewModel(IConfigurationService configurationService, IPopupNavigationService popupNavigationService) : ObservableObject, INavigableTo
{
    private readonly IConfigurationService _configurationService = configurationService;
    private readonly IPopupNavigationService _popupNavigationService = popupNavigationService;

    [ObservableProperty]
    private string _selectedEnvironment;

    /// <summary>
    /// Built fresh on each read from the enum's names, so the list always matches the Environment
    /// members.
    /// </summary>
    public IList<string> Environments => Enum.GetNames(typeof(Environment)).ToList();

    partial void OnSelectedEnvironmentChanged(string value)
    {
        // Not awaited, so the setter returns at once; the save and the close run afterwards, and
        // their exceptions go to SafeFireAndForget.
        SetEnvironment(value).SafeFireAndForget();
    }

    private async Task SetEnvironment(string selection)
    {
        Enum.TryParse(selection, out Environment environment);

        await _configurationService.SetConfiguration(GlobalConfigurationKeys.Environment, environment);
        // The popup closes only after the save completes; if the save throws, this line is not
        // reached and the popup stays open.
        await CloseDialog();
    }

    [RelayCommand]
    private async Task CloseDialog()
    {
        await _popupNavigationService.RemovePopupAsync();
    }

    public Task OnNavigatingTo(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }

    public async Task OnNavigatedTo(INavigationParameters parameters)
    {
        var environment = await _configurationService.GetConfiguration<Environment>(GlobalConfigurationKeys.Environment);
        // The backing field is set directly so the change hook does not run; opening the page only
        // shows the current environment.
        _selectedEnvironment = environment.ToString();
        OnPropertyChanged(nameof(SelectedEnvironment));
    }
}
