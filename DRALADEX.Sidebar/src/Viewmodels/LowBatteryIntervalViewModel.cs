/*
 * View model for a list page where the user picks one of four low-battery beep intervals for the
 * connected hearing system, and which shows the interval that is active. On navigation to the page
 * it rebuilds the four-item list and subscribes to the hearing system's interval-change event. If
 * the system is connected, it then reads the master side's interval in the background to mark the
 * matching item. A tap in the list reaches OnItemSelected through the SelectedItem property
 * change; that method maps the cell to a BeepInterval, writes it to the device, stores the index
 * in the configuration glue and returns to the hearing aid settings page. _selected and
 * IntervalToIndex keep the marked item and the stored index in step with what the device reports.
 */
using System;
using System.Threading.Tasks;
using Component.Benchmark;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.Navigation;
using Component.HearingAidConnection.Abstractions;
using CommunityToolkit.Mvvm.ComponentModel;
using DRALADEX.Sidebar.Glue;
using DRALADEX.Sidebar.Models;
using DRALADEX.Sidebar.Models.Builders;
using DRALADEX.Sidebar.Models.Utilities;
using DRALADEX.Navigation.Contracts;
using DRALADEX.Sidebar.Localization;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Sidebar.Viewmodels
{
    public class LowBatteryIntervalViewModel : ObservableObject, INavigable
    {
        private readonly IConfigurationManagerGlue _configurationManagerGlue;
        private readonly INavigationService _navigationService;
        private readonly ILocalizationService _localizationService;
        private readonly IHearingSystemProvider _hearingSystemProvider;
        private readonly IConnectionStateProvider _connectionStateProvider;
        private readonly ILogger<LowBatteryIntervalViewModel> _logger;
        /// <summary>
        /// Interval currently shown as marked; Undefined means nothing is marked yet, so the next
        /// reported value always redraws the list.
        /// </summary>
        private BeepInterval _selected = BeepInterval.Undefined;
        /// <summary>
        /// Starts empty rather than null, so bindings and the loop in UpdateLowBatteryInterval see
        /// an empty list before the first navigation.
        /// </summary>
        private IList<SettingsListModel> _intervalList = new List<SettingsListModel>();
        private SettingsListModel _selectedItem;

        /// <summary>
        /// Get or set IntervalList.
        /// </summary>
        public IList<SettingsListModel> IntervalList
        {
            get => _intervalList;
            // SetProperty raises PropertyChanged only when the reference changes, so assigning a
            // new list lets the view rebind to the rebuilt items.
            set => SetProperty(ref _intervalList, value);
        }

        /// <summary>
        /// LowBatteryIntervalViewModel.
        /// </summary>
        /// <param name="navigationService">The INavigationService.</param>
        /// <param name="configurationManagerGlue">The IConfigurationManagerGlue.</param>
        /// <param name="localizationService">The ILocalizationService.</param>
        /// <param name="hearingSystemProvider">The IHearingSystemProvider.</param>
        /// <param name="connectionStateProvider">The IConnectionStateProvider.</param>
        /// <param name="logger">The ILogger.</param>
        public LowBatteryIntervalViewModel(
            INavigationService navigationService,
            IConfigurationManagerGlue configurationManagerGlue,
            ILocalizationService localizationService,
            IHearingSystemProvider hearingSystemProvider,
            IConnectionStateProvider connectionStateProvider,
            ILogger<LowBatteryIntervalViewModel> logger)
        {
            _navigationService = navigationService;
            _configurationManagerGlue = configurationManagerGlue;
            _localizationService = localizationService;
            _hearingSystemProvider = hearingSystemProvider;
            _connectionStateProvider = connectionStateProvider;
            _logger = logger;

            // Watching its own SelectedItem change is how a tap in the list reaches
            // OnItemSelected.
            PropertyChanged += OnPropertyChanged;

            // This subscription is made once for the lifetime of the view model, so device swaps
            // are tracked even while the page is not shown.
            _hearingSystemProvider.BleHearingSystemChanged += OnBleHearingSystemChanged;
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SelectedItem))
            {
                OnItemSelected();
            }
        }

        /// <summary>
        /// Moves the interval-change handler from the outgoing hearing system to the incoming one,
        /// so change events only arrive from the current device.
        /// </summary>
        private void OnBleHearingSystemChanged(object sender, BleHearingSystemChangedEventArgs e)
        {
            if (e.OldHearingSystem != null)
            {
                e.OldHearingSystem.Battery().LowBatteryBeepIntervalChanged -= OnValueChanged;
            }

            if (e.NewHearingSystem != null)
            {
                // Removing before adding leaves exactly one subscription even if OnNavigatedTo
                // already attached the handler, so one device change never triggers two updates.
                e.NewHearingSystem.Battery().LowBatteryBeepIntervalChanged -= OnValueChanged;
                e.NewHearingSystem.Battery().LowBatteryBeepIntervalChanged += OnValueChanged;
            }
        }

        /// <summary>
        /// Get or Set SelectedItem.
        /// </summary>
        public SettingsListModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _logger.LogInformation("Item selected.");
                // SetProperty raises PropertyChanged only when the value differs, so setting null
                // when it is already null does not call OnItemSelected again.
                SetProperty(ref _selectedItem, value);
            }
        }

        /// <summary>
        /// Called when Navigated From.
        /// </summary>
        /// <param name="parameters">The Parameters.</param>
        public Task OnNavigatedFrom(INavigationParameters parameters)
        {
            _logger.LogInformation("Navigated from.");

            // Detaches only under the same BluetoothAvailable condition under which OnNavigatedTo
            // attached the handler.
            if (_hearingSystemProvider.BluetoothAvailable)
            {
                _hearingSystemProvider.BleHearingSystem.Battery().LowBatteryBeepIntervalChanged -= OnValueChanged;
                return Task.CompletedTask;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Called when Navigated To.
        /// </summary>
        /// <param name="parameters">The Parameters.</param>
        public Task OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // The list is built first so that _selected is reset and UpdateLowBatteryInterval
                // has four items to mark before any change event or read result arrives.
                InitializeList();

                _logger.LogInformation("Navigated to.");

                if (_hearingSystemProvider.BluetoothAvailable)
                {
                    // Same detach-then-attach pattern as the device-change handler, keeping a
                    // single subscription across repeated visits.
                    _hearingSystemProvider.BleHearingSystem.Battery().LowBatteryBeepIntervalChanged -= OnValueChanged;
                    _hearingSystemProvider.BleHearingSystem.Battery().LowBatteryBeepIntervalChanged += OnValueChanged;
                }

                Side master = _hearingSystemProvider.MasterSide;
                // When the device is not connected, the page leaves before any device read is
                // started.
                if (_connectionStateProvider.ConnectionState != ConnectionState.Connected)
                {
                    _logger.LogInformation("Hearing System is not connected - navigate back.");
                    _navigationService.GoBackAsync();
                    return Task.CompletedTask;
                }

                ValueTask<BeepInterval> value = _hearingSystemProvider.BleHearingSystem.Battery().GetLowBatteryBeepIntervalAsync(master);

                _logger.LogInformation("Foundation reports that Low Battery Interval {LowBatteryInterval}.", value);

                // The read continues after OnNavigatedTo returns; LoadLowBatteryIntervalAsync logs
                // its own exceptions and marks the item once the value arrives.
                LoadLowBatteryIntervalAsync().FireAndForgetSafeAsync();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in OnNavigatedTo.");
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Called when item is selected.
        /// </summary>
        public async void OnItemSelected()
        {
            // Runs as async void from a property-change handler, so every exception is caught here
            // rather than escaping to the caller. For example, tapping the LowBatteryInterval5
            // cell gives FiveMinutes, and after a successful write the stored index is 2.
            try
            {
                if (SelectedItem is null)
                {
                    return;
                }

                BeepInterval interval = BeepInterval.Undefined;
                // A cell id not listed here leaves the interval at Undefined, which
                // IntervalToIndex maps to index 0.
                switch (SelectedItem.SettingsCellId)
                {
                    case SettingsCellId.LowBatteryInterval1:
                        interval = BeepInterval.Always;
                        break;
                    case SettingsCellId.LowBatteryInterval3:
                        interval = BeepInterval.ThreeMinutes;
                        break;
                    case SettingsCellId.LowBatteryInterval5:
                        interval = BeepInterval.FiveMinutes;
                        break;
                    case SettingsCellId.LowBatteryInterval7:
                        interval = BeepInterval.SevenMinutes;
                        break;
                }

                _logger.LogInformation("Selected {Interval}.", interval);

                // Checked before writing, because the write goes to the current BleHearingSystem.
                if (_connectionStateProvider.ConnectionState != ConnectionState.Connected)
                {
                    _logger.LogInformation("Hearing System is not connected - navigate back.");
                    await _navigationService.GoBackAsync();
                    return;
                }

                if (!await _hearingSystemProvider.BleHearingSystem.Battery().WriteLowBatteryBeepIntervalAsync(interval))
                {
                    _logger.LogInformation("Foundation reports that writing Value failed - navigate back.");
                }
                else
                {
                    // The index is stored only after the device confirms the write, so the glue
                    // never holds an interval the device rejected.
                    _configurationManagerGlue.LowBatteryIntervalTimeSelected = IntervalToIndex(interval);
                }

                // This flag is passed to the settings page whether or not the write succeeded.
                INavigationParameters parameters = new NavigationParameters
                {
                    { "LowBatteryIntervalChanged", true },
                };

                await _navigationService.GoBackToPageAsync(DraladexViewPaths.HearingAidSettingsPage, parameters);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in OnItemSelected.");
            }
            finally
            {
                // Clearing the selection lets the same item be tapped again. It raises
                // PropertyChanged and re-enters OnItemSelected, which returns at the null check.
                SelectedItem = null;
            }
        }

        /// <summary>
        /// Builds the four cells in the order 1, 3, 5, 7 minutes, each with the same localized
        /// string as label and accessibility text. This order is the index contract used by
        /// IntervalToIndex.
        /// </summary>
        private void InitializeList()
        {
            var lowBatteryIntervalCell1ContentData = new SettingsItemDataBuilder()
                .WithLeftText(_localizationService.GetLocalizedString(LocalizationKeys.Interval1))
                .WithTintColorBrandable(true)
                .WithAccessibilityText(_localizationService.GetLocalizedString(LocalizationKeys.Interval1))
                .Build();
            var lowBatteryIntervalCell1 = new SettingsListModel(SettingsCellId.LowBatteryInterval1, SettingsCellType.SelectableTextAndImage, true, lowBatteryIntervalCell1ContentData);

            var lowBatteryIntervalCell3ContentData = new SettingsItemDataBuilder()
                .WithLeftText(_localizationService.GetLocalizedString(LocalizationKeys.Interval3))
                .WithTintColorBrandable(true)
                .WithAccessibilityText(_localizationService.GetLocalizedString(LocalizationKeys.Interval3))
                .Build();
            var lowBatteryIntervalCell3 = new SettingsListModel(SettingsCellId.LowBatteryInterval3, SettingsCellType.SelectableTextAndImage, true, lowBatteryIntervalCell3ContentData);

            var lowBatteryIntervalCell5ContentData = new SettingsItemDataBuilder()
                .WithLeftText(_localizationService.GetLocalizedString(LocalizationKeys.Interval5))
                .WithTintColorBrandable(true)
                .WithAccessibilityText(_localizationService.GetLocalizedString(LocalizationKeys.Interval5))
                .Build();
            var lowBatteryIntervalCell5 = new SettingsListModel(SettingsCellId.LowBatteryInterval5, SettingsCellType.SelectableTextAndImage, true, lowBatteryIntervalCell5ContentData);

            var lowBatteryIntervalCell7ContentData = new SettingsItemDataBuilder()
                .WithLeftText(_localizationService.GetLocalizedString(LocalizationKeys.Interval7))
                .WithTintColorBrandable(true)
                .WithAccessibilityText(_localizationService.GetLocalizedString(LocalizationKeys.Interval7))
                .Build();
            var lowBatteryIntervalCell7 = new SettingsListModel(SettingsCellId.LowBatteryInterval7, SettingsCellType.SelectableTextAndImage, true, lowBatteryIntervalCell7ContentData);

            // Position in this list must match IntervalToIndex: Always is 0, ThreeMinutes 1,
            // FiveMinutes 2 and SevenMinutes 3.
            IntervalList = new List<SettingsListModel>() { lowBatteryIntervalCell1, lowBatteryIntervalCell3, lowBatteryIntervalCell5, lowBatteryIntervalCell7 };
            // Resetting to Undefined makes the next read or change event redraw the freshly built,
            // unmarked items.
            _selected = BeepInterval.Undefined;
        }

        private void OnValueChanged(object sender, LowBatteryBeepIntervalChangedArgs e)
        {
            // Only the master side's value drives the list; events for the other side are logged
            // and dropped.
            if (e.Side != _hearingSystemProvider.MasterSide)
            {
                _logger.LogInformation("Foundation reports that value changed to {Interval} for the slave - ignore.", e.Interval);
                return;
            }

            _logger.LogInformation("Foundation reports that value changed to {Interval} for {Side}.", e.Interval, e.Side);

            UpdateLowBatteryInterval(e.Interval);
        }

        /// <summary>
        /// Marks the list item for a device-reported interval and stores its index. For example,
        /// SevenMinutes arriving while _selected is FiveMinutes gives index 3: all four items are
        /// cleared and item 3 is marked. Exceptions are logged and not rethrown.
        /// </summary>
        private void UpdateLowBatteryInterval(BeepInterval interval)
        {
            try
            {
                // Skips the rewrite when the reported interval matches the one already shown, so
                // repeated change events leave the list untouched; _selected is reset to Undefined
                // whenever the list is rebuilt, so the first real read always updates.
                if (interval == _selected)
                {
                    _logger.LogInformation("{Interval} is already selected - no need to update UI.", interval);
                    return;
                }

                _selected = interval;

                _logger.LogInformation("Updating UI to {Selected}.", _selected);

                var index = IntervalToIndex(interval);

                _configurationManagerGlue.LowBatteryIntervalTimeSelected = index;

                // Clearing every item first keeps exactly one item marked after the update.
                foreach (var list in IntervalList)
                {
                    list.SettingsItemData.IsSelected = false;
                    list.SettingsItemData.SettingsCellRightImage = string.Empty;
                }

                IntervalList[index].SettingsItemData.IsSelected = true;
                // The right-hand image name is what shows the item as the active interval.
                IntervalList[index].SettingsItemData.SettingsCellRightImage = "success_red.png";

                _logger.LogInformation("({Selected}) Image[{Index}]: {Image} Color: {Color}.", _selected, index, IntervalList[index].SettingsItemData.SettingsCellRightImage, IntervalList[index].SettingsItemData.GreyedTextColor);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in UpdateLowBatteryInterval.");
            }
        }

        /// <summary>
        /// Maps an interval to its position in IntervalList. Undefined, Always and any unlisted
        /// value fall to 0, so the result is always between 0 and 3.
        /// </summary>
        private int IntervalToIndex(BeepInterval interval)
        {
            switch (interval)
            {
                case BeepInterval.ThreeMinutes:
                    return 1;
                case BeepInterval.FiveMinutes:
                    return 2;
                case BeepInterval.SevenMinutes:
                    return 3;
                case BeepInterval.Undefined:
                case BeepInterval.Always:
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Reads the master side's interval from the device and hands it to
        /// UpdateLowBatteryInterval; any exception from the read is logged here.
        /// </summary>
        private async Task LoadLowBatteryIntervalAsync()
        {
            try
            {
                Side master = _hearingSystemProvider.MasterSide;
                BeepInterval beep = await _hearingSystemProvider.BleHearingSystem.Battery().GetLowBatteryBeepIntervalAsync(master);
                UpdateLowBatteryInterval(beep);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception in LoadLowBatteryIntervalAsync.");
            }
        }

        /// <summary>
        /// Called when Navigating To.
        /// </summary>
        /// <param name="parameters">The Parameters.</param>
        public Task OnNavigatingTo(INavigationParameters parameters)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Called when Navigating From.
        /// </summary>
        /// <param name="parameters">The Parameters.</param>
        public Task OnNavigatingFrom(INavigationParameters parameters)
        {
            return Task.CompletedTask;
        }
    }
}
