/*
 * Builds the Bluetooth-mode switch cell for BLE pairing types and keeps it in step with flight
 * mode in both directions. A user flip of the switch runs the matching flight-mode command through
 * the switch state manager, while a connection change reported by that manager rewrites the switch
 * from the current state. Two shared flags mark which side caused a switch change, so each handler
 * can skip the echo of the other's write instead of starting another command.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Component.Contracts;
using Component.Contracts.Extensions;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using DRALADEX.Sidebar.Enums;
using DRALADEX.Sidebar.Localization;
using DRALADEX.Sidebar.Models;
using DRALADEX.Sidebar.Models.Builders;
using DRALADEX.Sidebar.Models.Utilities;
using RENBEVIA.Foundation.TaskExtension;
using RENBEVIA.Plugin.BLE.Abstractions.Contracts;

namespace DRALADEX.Sidebar.FlightMode;

public class FlightModeSettingsItemFactory : IFlightModeSettingsItemFactory
{
    private readonly ILogger<FlightModeSettingsItemFactory> _logger;
    private readonly IPairingTypeService _pairingTypeService;
    private readonly ILocalizationService _localizationService;
    private readonly IConnectionStateProvider _connectionStateProvider;
    private readonly IBluetoothSwitchPopUpManager _bluetoothSwitchPopUpManager;
    private readonly IBluetoothSwitchStateManager _bluetoothSwitchStateManager;
    private readonly IBluetoothLE _bluetoothLE;

    private SettingsItemData? _itemData;
    /// <summary>
    /// Set when code, not the user, is about to change the switch, so the next switch notification
    /// is ignored.
    /// </summary>
    private bool _bluetoothStateChanged;
    /// <summary>
    /// Set while a user-started toggle is in progress, so the connection event it causes does not
    /// rewrite the switch.
    /// </summary>
    private bool _isManualToggleChanged;

    public FlightModeSettingsItemFactory(
        ILogger<FlightModeSettingsItemFactory> logger,
        IPairingTypeService pairingTypeService,
        ILocalizationService localizationService,
        IConnectionStateProvider connectionStateProvider,
        IBluetoothLE bluetoothLE,
        IBluetoothSwitchPopUpManager bluetoothSwitchPopUpManager,
        IBluetoothSwitchStateManager bluetoothSwitchStateManager)
    {
        _logger = logger;
        _pairingTypeService = pairingTypeService;
        _localizationService = localizationService;
        _connectionStateProvider = connectionStateProvider;
        _bluetoothSwitchStateManager = bluetoothSwitchStateManager;
        _bluetoothSwitchPopUpManager = bluetoothSwitchPopUpManager;
        _bluetoothLE = bluetoothLE;
        _bluetoothSwitchStateManager.BluetoothSwitchStateChanged -= OnBluetoothSwitchStateChanged;
        _bluetoothSwitchStateManager.BluetoothSwitchStateChanged += OnBluetoothSwitchStateChanged;
    }

    /// <inheritdoc />
    public async Task<SettingsListModel?> CreateFlightModeSettingsItemAsync()
    {
        if (!_pairingTypeService.GetPairingType().IsBlePairingType())
        {
            _logger.LogInformation("Flight Mode settings item is not applicable for non-BLE pairing types");
            return null;
        }

        _itemData = new SettingsItemDataBuilder()
            .WithLeftText(_localizationService.GetLocalizedString(LocalizationKeys.HearingAidSettingsBluetoothMode))
            .Build();

        // The initial switch value is set before the handler is attached, so building the cell
        // starts no flight-mode command.
        _itemData.SettingsCellSwitch = await _bluetoothSwitchStateManager.GetCurrentBluetoothState();
        _itemData.AccessibilityText = _itemData.SettingsCellLeftText;
        _itemData.PropertyChanged -= OnItemDataPropertyChangedAsync;
        _itemData.PropertyChanged += OnItemDataPropertyChangedAsync;
        
        return new SettingsListModel(SettingsCellId.FlightMode, SettingsCellType.TextAndSwitch, true, _itemData);
    }

    private void OnItemDataPropertyChangedAsync(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(SettingsItemData.SettingsCellSwitch))
        {
            return;
        }

        // Either flag means this change echoes a programmatic write or an in-progress toggle; both
        // are cleared and no command runs.
        if (_bluetoothStateChanged || _isManualToggleChanged)
        {
            _bluetoothStateChanged = false;
            _isManualToggleChanged = false;
            _logger.LogInformation("Bluetooth switch state has already been changed. No further action required.");
            return;
        }
  
        if (sender is SettingsItemData data)
        {
            // Set before the fire-and-forget call so the connection event raised by the command is
            // treated as an echo.
            _isManualToggleChanged = true;
            OnBluetoothToggleAsync(data).AsFireAndForget();
        }
    }

    private async Task OnBluetoothToggleAsync(SettingsItemData itemData)
    {
        if (itemData.SettingsCellSwitch)
        {
            // Switching on while the phone's Bluetooth is off shows a pop-up and flips the switch
            // back; the flag marks that revert so it starts no turn-off command.
            if (_bluetoothLE.IsOn is false)
            {
                await _bluetoothSwitchPopUpManager.ShowDeviceBluetoothOffPopUp();
                _logger.LogInformation("Phone bluetooth is off, user is trying to turn on the app bluetooth toggle, hence showing the pop up.");
                
                _bluetoothStateChanged = true;
                itemData.SettingsCellSwitch = false;
                return;
            }
            
            var flightModeToggleResult = await _bluetoothSwitchStateManager.TurnOnBluetoothToggleAsync();

            // Only GenericFailure shows the not-connected pop-up; ToneError and Success go
            // straight to the state refresh.
            if (flightModeToggleResult == FlightModeToggleResult.GenericFailure)
            {
                await _bluetoothSwitchPopUpManager.ShowHearingAidsNotConnectedPopUp();
                _logger.LogInformation("Flight mode could not be turned off after 20 second, hence showing the error pop up.");
            }
        }
        else
        {
            await _bluetoothSwitchStateManager.TurnOffBluetoothToggleAsync();
        }

        // The switch is reset from the real connection state; for example, if the user switched
        // off but enabling failed and the state is still Binaural, the switch returns to on.
        _itemData!.SettingsCellSwitch = await _bluetoothSwitchStateManager.GetCurrentBluetoothState();
        // Both flags are cleared 1.5 seconds later in case no echo arrived to clear them, so later
        // events are not swallowed.
        await Task.Delay(1500).ContinueWith(_ =>
        {
            _bluetoothStateChanged = false;
            _isManualToggleChanged = false;
        });
    }

    private void OnBluetoothSwitchStateChanged(object? sender, bool bleconnectionState)
    {
        // Events arriving while a flag is set are taken as echoes of the app's own change and only
        // clear the flags.
        if (_isManualToggleChanged || _bluetoothStateChanged)
        {
            _isManualToggleChanged = false;
            _bluetoothStateChanged = false;
            return;
        }
        
        // Marks the coming switch write as programmatic so the property-changed handler runs no
        // flight-mode command.
        _bluetoothStateChanged = true;
        UpdateBluetoothSwitchState(bleconnectionState).AsFireAndForget();
        _logger.LogInformation($"Bluetooth switch state changed: {bleconnectionState}. Updating item data.");
    }

    private async Task UpdateBluetoothSwitchState(bool e)
    {
        if (_itemData is not null)
        {
            var currentState = await _bluetoothSwitchStateManager.GetCurrentBluetoothState();
            if (_itemData.SettingsCellSwitch != currentState)
            {
                _itemData.SettingsCellSwitch = currentState;
                return;
            }
        }

        // No property change follows, so the flag is cleared here.
        _bluetoothStateChanged = false;
    }

}
