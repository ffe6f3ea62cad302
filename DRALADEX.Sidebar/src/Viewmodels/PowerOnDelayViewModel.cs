/*
 * Lets the user choose one of four power-on delay rows for the connected hearing system, writes
 * the choice to the device and keeps the list's checkmark in line with what the device reports.
 * The constructor builds the rows and starts a background read of the master side's delay. Delay
 * reports for the master side go through OnValueChanged into UpdatePowerOnDelay, which marks one
 * row and stores its index in the configuration glue. Setting SelectedItem raises PropertyChanged,
 * which runs OnItemSelected: it maps the row to a Delay, writes it to both sides and returns to
 * the hearing aid settings page. The PowerOnDelayChanged subscription moves with the provider's
 * current hearing system and is removed when the page is left.
 */
using System.ComponentModel;
using System.Text;
using Component.Command;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.Models;
using Component.Core.Navigation;
using Component.HearingAidConnection.Abstractions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using DRALADEX.Navigation.Contracts;
using DRALADEX.Sidebar.Glue;
using DRALADEX.Sidebar.Localization;
using DRALADEX.Sidebar.Models;
using DRALADEX.Sidebar.Models.Builders;
using DRALADEX.Sidebar.Models.Utilities;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Sidebar.Viewmodels;

/// <summary>
/// ViewModel for the Power On Delay screen
/// </summary>
public class PowerOnDelayViewModel : ObservableObject, INavigable
{
    #region Private Variables
    /// <summary>
    /// Holds PowerOnDelayIntervalSelected, a row index that is stored after a successful write or a
    /// device report, and read back in OnNavigatedTo.
    /// </summary>
    private readonly DRALADEX.Sidebar.Glue.IConfigurationManagerGlue _configurationManagerGlue;
    private readonly INavigationService _navigationService;
    private readonly ILocalizationService _localizationService;
    private readonly IConnectionStateProvider _connectionStateProvider;
    private readonly IHearingSystemProvider _hearingSystemProvider;
    private readonly ILogger<PowerOnDelayViewModel> _logger;

    /// <summary>
    /// The four rows; their order must match DelayToIndex, because UpdatePowerOnDelay indexes this
    /// list with its result.
    /// </summary>
    private IList<DRALADEX.Sidebar.Models.SettingsListModel> _intervalList;

    /// <summary>
    /// Row last tapped; OnItemSelected's finally block sets it back to null.
    /// </summary>
    private DRALADEX.Sidebar.Models.SettingsListModel _selectedItem;
    #endregion


    #region Public Properties

    public IList<DRALADEX.Sidebar.Models.SettingsListModel> IntervalList
    {
        get
        {
            return _intervalList;
        }
        set
        {
            SetProperty(ref _intervalList, value);
        }
    }

    /// <summary>
    /// Delay last drawn in the list. Because it starts as Unknown, a first report of Normal still
    /// redraws, while a first report of Unknown is skipped.
    /// </summary>
    private Delay _selected = Delay.Unknown;

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor for PowerOnDelayViewModel class 
    /// </summary>
    public PowerOnDelayViewModel(
        INavigationService navigationService,
        DRALADEX.Sidebar.Glue.IConfigurationManagerGlue configurationManagerGlue,
        IHearingSystemProvider hearingSystemProvider,
        ILocalizationService localizationService,
        IConnectionStateProvider connectionStateProvider,
        ILogger<PowerOnDelayViewModel> logger
    )
    {
        _navigationService = navigationService;
        _configurationManagerGlue = configurationManagerGlue;
        _localizationService = localizationService;
        _connectionStateProvider = connectionStateProvider;
        _hearingSystemProvider = hearingSystemProvider;
        _logger = logger;

        // Builds the rows and starts the device read without awaiting it, so the read's result can
        // arrive after the constructor has returned.
        InitializeList();

        // The view model listens to its own changes so that a tapped row triggers the write; the
        // reset to null also raises this event, and OnItemSelected returns early in that case.
        PropertyChanged += OnPropertyChanged;

        // Removing before adding keeps this instance subscribed at most once, since removing a
        // handler that is not attached does nothing.
        _hearingSystemProvider.BleHearingSystemChanged -= OnBleHearingSystemChanged;
        _hearingSystemProvider.BleHearingSystemChanged += OnBleHearingSystemChanged;
    }

    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(SelectedItem):
                OnItemSelected();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Moves the delay subscription from the replaced hearing system to the new one, so reports
    /// from a device that was swapped out no longer update this list.
    /// </summary>
    private void OnBleHearingSystemChanged(object? sender, BleHearingSystemChangedEventArgs e)
    {
        if (e.OldHearingSystem != null)
        {
            e.OldHearingSystem.Battery().PowerOnDelayChanged -= OnValueChanged;
        }
        if (e.NewHearingSystem != null)
        {
            // Removing first avoids a second subscription when OnNavigatedTo has already attached
            // to the same system.
            e.NewHearingSystem.Battery().PowerOnDelayChanged -= OnValueChanged;
            e.NewHearingSystem.Battery().PowerOnDelayChanged += OnValueChanged;
        }
    }


    public SettingsListModel SelectedItem
    {
        get
        {
            return _selectedItem;
        }
        set
        {
            // Logs on every set, including the reset to null after each selection.
            _logger.LogInformation("Item selected.");
            SetProperty(ref _selectedItem, value);
        }
    }

    #endregion


    #region Public Methods

    /// <summary>
    /// Navigated to event handler
    /// </summary>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public Task OnNavigatedTo(INavigationParameters? parameters)
    {
        try
        {
            _logger.LogInformation("Navigated to.");

            // BleHearingSystem is only touched for subscribing when Bluetooth is reported
            // available.
            if (_hearingSystemProvider.BluetoothAvailable)
            {
                _hearingSystemProvider.BleHearingSystem.Battery().PowerOnDelayChanged -= OnValueChanged;
                _hearingSystemProvider.BleHearingSystem.Battery().PowerOnDelayChanged += OnValueChanged;
            }

            // GoBackAsync is not awaited here, so the method goes on to the capability check after
            // requesting navigation.
            if (_connectionStateProvider.ConnectionState != ConnectionState.Connected)
            {
                _logger.LogInformation("Hearing System is not connected - navigate back.");
                _navigationService.GoBackAsync();
            }

            // Task.Run makes the ValueTask run on the thread pool, and Result blocks the calling
            // thread until it finishes, without resuming on the caller's synchronization context.
            bool can = Task.Run(() =>
                _hearingSystemProvider.BleHearingSystem.Battery().CanGetPowerOnDelayAsync(
                    _hearingSystemProvider.MasterSide).AsTask()).Result;
            if (can)
            {
                // This branch and the else branch only log; the list's checkmark is set by the
                // constructor's read and by OnValueChanged.
                var delay = _hearingSystemProvider.BleHearingSystem.Battery()
                    .GetPowerOnDelayAsync(_hearingSystemProvider.MasterSide);
                _logger.LogInformation("Foundation reports that Power on Delay is {PowerOnDelay}.", delay);
            }
            else
            {
                // Uses the stored row index as a Delay only for the log message.
                var delay = (Delay)_configurationManagerGlue.PowerOnDelayIntervalSelected;
                _logger.LogInformation(
                    "Foundation reports that we cannot read power on delay, so set assumed default value {Value}.",
                    delay);
            }

        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in OnNavigatedTo");
        }

        // Always completes at once; exceptions above are logged and not rethrown.
        return Task.CompletedTask;
    }

    /// <summary>
    /// Navigated from event handler
    /// </summary>
    /// <param name="parameters"></param>
    public Task OnNavigatedFrom(INavigationParameters? parameters)
    {
        _logger.LogInformation("Navigated from.");
        // Unsubscribes only from the current hearing system.
        if (_hearingSystemProvider.BluetoothAvailable)
        {
            _hearingSystemProvider.BleHearingSystem.Battery().PowerOnDelayChanged -= OnValueChanged;
        }
        return Task.CompletedTask;
    }

    /// <summary>
    /// Item selected
    /// </summary>
    public async void OnItemSelected()
    {
        try
        {
            // Ends the run triggered by the finally block's reset of SelectedItem to null.
            if (SelectedItem == null)
            {
                return;
            }

            var delay = Delay.Unknown;
            // Maps the row to a Delay. Any other cell id keeps Unknown, which is still written.
            // Worked example: row PowerOnDelayInterval2 gives ExtraShort, and
            // DelayToIndex(ExtraShort) returns 2, so the stored index points back to the same row.
            switch (SelectedItem.SettingsCellId)
            {
                case SettingsCellId.PowerOnDelayInterval0:
                    delay = Delay.Short;
                    break;
                case SettingsCellId.PowerOnDelayInterval1:
                    delay = Delay.Normal;
                    break;
                case SettingsCellId.PowerOnDelayInterval2:
                    delay = Delay.ExtraShort;
                    break;
                case SettingsCellId.PowerOnDelayInterval3:
                    delay = Delay.Long;
                    break;
                default:
                    break;
            }

            _logger.LogInformation("Selected {Delay}.", delay);


            // Checked after mapping, so a disconnected device sends the user back without a write;
            // the finally block still clears the selection.
            if (_connectionStateProvider.ConnectionState != ConnectionState.Connected)
            {
                _logger.LogInformation("Hearing System is not connected - navigate back.");
                await _navigationService.GoBackAsync();
                return;
            }

            // Writes to both sides, although reads and change reports use only the master side.
            bool written = await _hearingSystemProvider.BleHearingSystem.Battery()
                .WritePowerOnDelayAsync(delay, CancellationToken.None, ReceiverSide.Both);
            if (written)
            {
                // The index is saved only after a successful write. The checkmark is not changed
                // here; it follows the device's change report.
                _configurationManagerGlue.PowerOnDelayIntervalSelected = DelayToIndex(delay);
            }
            else
            {
                _logger.LogInformation(
                    "Foundation reports that writing value failed - navigate back.");
            }

            // Reached after both success and failure, and returns to the settings page with
            // PowerOnDelayChanged set to true.
            var parameters = new NavigationParameters();
            parameters.Add("PowerOnDelayChanged", true);
            await _navigationService.GoBackToPageAsync(DraladexViewPaths.HearingAidSettingsPage, parameters);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in OnItemSelected");
        }
        finally
        {
            // Clearing the selection lets the same row be tapped again and raise PropertyChanged.
            SelectedItem = null;
        }
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Initialize the list
    /// </summary>
    private void InitializeList()
    {

        // Replaced by the full list further down; each assignment raises PropertyChanged through
        // SetProperty.
        IntervalList = new List<DRALADEX.Sidebar.Models.SettingsListModel>();

        // Row 0 text is the interval label followed by the info text in " ( … )". Its
        // accessibility text passes this composed string as the key to GetLocalizedString.
        StringBuilder info = new StringBuilder(_localizationService.GetLocalizedString(LocalizationKeys.PodInterval0));
        info.Append(" ( ");
        info.Append(_localizationService.GetLocalizedString(LocalizationKeys.PodIntervalInfo));
        info.Append(" )");
        var item0 = new SettingsItemDataBuilder()
            .WithLeftText(info.ToString())
            .WithTintColorBrandable(true)
            .WithAccessibilityText(_localizationService.GetLocalizedString(info.ToString()))
            .Build();
        // Row 0 maps to Short in OnItemSelected and back to index 0 in DelayToIndex.
        var settingsListModel0 = new DRALADEX.Sidebar.Models.SettingsListModel(
            SettingsCellId.PowerOnDelayInterval0, SettingsCellType.SelectableTextAndImage, true, item0);

        var item1 = new SettingsItemDataBuilder()
            .WithLeftText(_localizationService.GetLocalizedString(LocalizationKeys.PodInterval6))
            .WithTintColorBrandable(true)
            .WithAccessibilityText(_localizationService.GetLocalizedString(LocalizationKeys.PodInterval6))
            .Build();
        var settingsListModel1 = new DRALADEX.Sidebar.Models.SettingsListModel(
            SettingsCellId.PowerOnDelayInterval1, SettingsCellType.SelectableTextAndImage, true, item1);

        var item2 = new SettingsItemDataBuilder()
            .WithLeftText(_localizationService.GetLocalizedString(LocalizationKeys.PodInterval12))
            .WithTintColorBrandable(true)
            .WithAccessibilityText(_localizationService.GetLocalizedString(LocalizationKeys.PodInterval12))
            .Build();
        var settingsListModel2 = new DRALADEX.Sidebar.Models.SettingsListModel(
            SettingsCellId.PowerOnDelayInterval2, SettingsCellType.SelectableTextAndImage, true, item2);

        var item3 = new SettingsItemDataBuilder()
            .WithLeftText(_localizationService.GetLocalizedString(LocalizationKeys.PodInterval18))
            .WithTintColorBrandable(true)
            .WithAccessibilityText(_localizationService.GetLocalizedString(LocalizationKeys.PodInterval18))
            .Build();
        var settingsListModel3 = new DRALADEX.Sidebar.Models.SettingsListModel(
            SettingsCellId.PowerOnDelayInterval3, SettingsCellType.SelectableTextAndImage, true, item3);

        // Final order: 0 Short, 1 Normal, 2 ExtraShort, 3 Long, matching both mappings.
        IntervalList = new List<DRALADEX.Sidebar.Models.SettingsListModel>
        {
            settingsListModel0,
            settingsListModel1,
            settingsListModel2,
            settingsListModel3
        };
        // Not awaited; when the read finishes, UpdatePowerOnDelay marks the row.
        PowerOnDelayIntervalAsync();

    }


    /// <summary>
    /// Get notified on power on delay changes
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnValueChanged(object? sender, PowerOnDelayChangedArgs e)
    {
        // Only the master side's report changes the list; the other side's report is logged and
        // dropped.
        if (e.Side != _hearingSystemProvider.MasterSide)
        {
            _logger.LogInformation(
                "Foundation reports that value changed to {Delay} for the slave - ignore.",
                e.Delay);
            return;
        }

        _logger.LogInformation("Foundation reports that value changed to {Delay} for {Side}.", e.Delay,
            e.Side);

        UpdatePowerOnDelay(e.Delay);
    }


    /// <summary>
    /// Marks exactly one row and stores its index. Example: Long gives index 3, so row 3 gets
    /// IsSelected and the right-hand image, and the other three are cleared.
    /// </summary>
    void UpdatePowerOnDelay(Delay delay)
    {

        try
        {
            // Skips duplicate reports so the rows are not rewritten.
            if (delay == _selected)
            {
                _logger.LogInformation(
                    "{Delay} is already selected - no need to updated UI.",
                    delay);
                return;
            }

            // The cache is updated before the rows, so if the row update throws, the cache already
            // holds the new value.
            _selected = delay;

            _logger.LogInformation("Updating UI to {Selected}.", _selected);

            var index = DelayToIndex(delay);

            // A device report also overwrites the stored index, not only a user's write.
            _configurationManagerGlue.PowerOnDelayIntervalSelected = index;

            // Clears every row first so that only one row stays selected.
            foreach (var value in IntervalList)
            {
                value.SettingsItemData.IsSelected = false;
                value.SettingsItemData.SettingsCellRightImage = "";
            }

            // DelayToIndex only returns 0 to 3, which is always inside the four-row list.
            IntervalList[index].SettingsItemData.IsSelected = true;
            IntervalList[index].SettingsItemData.SettingsCellRightImage =
                "success_red.png";
            _logger.LogInformation(
                "({Selected}) Image[{Index}]: {Image} Color: {Color}.",
                _selected,
                index,
                IntervalList[index].SettingsItemData.SettingsCellRightImage,
                IntervalList[index].SettingsItemData.GreyedTextColor);

            if (delay == _selected)
            {
                _logger.LogInformation(
                    "{Delay} is already selected - no need to update UI.",
                    delay);
            }
        }
        catch (Exception ex)
        {
            // Errors are logged and not rethrown, so event handlers and the startup read are not
            // interrupted.
            _logger.LogError(ex, "Exception in UpdatePowerOnDelay");
        }
    }

    /// <summary>
    /// Convert delay to index
    /// </summary>
    /// <param name="delay"></param>
    /// <returns></returns>
    private int DelayToIndex(Delay delay)
    {
        // Reverses the row-to-Delay mapping in OnItemSelected; Normal, Unknown and any other value
        // all go to row 1.
        switch (delay)
        {
            case Delay.Short:
                return 0;
            case Delay.ExtraShort:
                return 2;
            case Delay.Long:
                return 3;
            case Delay.Normal:
            case Delay.Unknown:
            default:
                return 1;
        }
    }



    /// <summary>
    /// Read Power On Delay Interval
    /// </summary>
    private async void PowerOnDelayIntervalAsync()
    {
        try
        {
            // Reads the master side only; this method is async void, so its errors are caught and
            // logged here.
            var delay = await _hearingSystemProvider.BleHearingSystem.Battery()
                .GetPowerOnDelayAsync(_hearingSystemProvider.MasterSide);

            _logger.LogInformation("Foundation reports that Power on Delay is {PowerOnDelay}.", delay);
            UpdatePowerOnDelay(delay);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in PowerOnDelayIntervalAsync");
        }

    }

    #endregion

    #region Not Implemented

    /// <summary>
    /// Navigating to event handler
    /// </summary>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public Task OnNavigatingTo(INavigationParameters? parameters)
    {
        // Nothing is done before navigating to this page.
        return Task.CompletedTask;
    }

    /// <summary>
    /// Navigating from event handler
    /// </summary>
    /// <param name="parameters"></param>
    public Task OnNavigatingFrom(INavigationParameters? parameters)
    {
        // Nothing is done before leaving this page.
        return Task.CompletedTask;
    }

    #endregion
}
