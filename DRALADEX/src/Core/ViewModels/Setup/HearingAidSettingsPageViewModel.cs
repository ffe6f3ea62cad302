using System.Collections.ObjectModel;
using Component.Contracts;
using Component.Contracts.Models;
using DRALADEX.Navigation.Contracts;
using DRALADEX.Navigation.MVVM;
using DRALADEX.Sidebar.FlightMode;
using DRALADEX.Sidebar.Models;
using DRALADEX.Sidebar.Models.Utilities;

namespace DRALADEX.Core.ViewModels.Setup;

/// <summary>
/// View model of the hearing-aid settings page: the sidebar's settings, each opening its page, and the
/// flight mode switch.
/// </summary>
public class HearingAidSettingsPageViewModel(INavigationService navigationService, IFlightModeSettingsItemFactory flightModeSettingsItemFactory)
    : PropertyChangedHandlerBase, INavigableTo
{
    /// <summary>
    /// The settings the page lists.
    /// </summary>
    public ObservableCollection<SettingsListModel> Items { get; } = new();

    /// <inheritdoc />
    public Task OnNavigatingTo(INavigationParameters parameters) => Task.CompletedTask;

    /// <summary>
    /// Lists the settings again, so each shows the connected hearing aids' current state.
    /// </summary>
    public async Task OnNavigatedTo(INavigationParameters parameters)
    {
        Items.Clear();
        var flightMode = await flightModeSettingsItemFactory.CreateFlightModeSettingsItemAsync();
        if (flightMode != null)
        {
            Items.Add(flightMode);
        }

        Items.Add(CreatePageItem(SettingsCellId.LowBatteryInterval, DraladexViewPaths.LowBatteryInterval));
        Items.Add(CreatePageItem(SettingsCellId.PowerOnDelay, DraladexViewPaths.PowerOnDelays));
        Items.Add(CreatePageItem(SettingsCellId.HandsFree, DraladexViewPaths.HandsFreePage));
        Items.Add(CreatePageItem(SettingsCellId.CallControl, DraladexViewPaths.CallControlPage));
        Items.Add(CreatePageItem(SettingsCellId.UnpairTvSound, DraladexViewPaths.TvSoundUnpairingPage));
    }

    private SettingsListModel CreatePageItem(SettingsCellId settingsCellId, string pagePath) =>
        new(settingsCellId, SettingsCellType.OnlyText, true, new SettingsItemData { SettingsCellLeftText = settingsCellId.ToString() },
            () => navigationService.NavigateAsync(pagePath));
}
