/*
 * Turns hearing system events into two callbacks that the owner assigns: a connection-state
 * callback and a volume callback. Subscriptions are made in the constructor. Both callbacks start
 * as null and are invoked without a check, so the owner must assign them before any subscribed
 * event fires. Bluetooth volume and connection events are tied to the current BLE hearing system.
 * Provider changes and user program changes are tracked for the lifetime of the handler.
 */
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using Component.RemoteControl.Contracts;
using Component.RemoteControl.Contracts.Internals;

using Side = RENBEVIA.Foundation.Shared.Abstractions.Models.Side;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.RemoteControl.Handlers.Volume;

internal class VolumeEventsHandler : IVolumeEventsHandler
{
    private readonly IHearingSystemProvider _hearingSystemProvider;
    private readonly ILogger<VolumeEventsHandler> _logger;
    private readonly IVolumeService _volumeService;
    private readonly IProgramService _programService;

    /// <summary>
    /// Read from the provider on every access, so after a hearing system change it refers to the
    /// new instance, or to null.
    /// </summary>
    private IHearingSystem? HearingSystem => _hearingSystemProvider.BleHearingSystem;

    public Func<bool, Task> HandleConnectionStateChange { get; set; } = default!;
    public Action<int, Side> VolumeChanged { get; set; } = default!;

    public VolumeEventsHandler(IHearingSystemProvider hearingSystemProvider,
        ILogger<VolumeEventsHandler> logger, 
        IVolumeService volumeService, IProgramService programService)
    {
        _hearingSystemProvider = hearingSystemProvider;
        _logger = logger;
        _volumeService = volumeService;
        _programService = programService;
        RegisterToEvents();
    }

    /// <summary>
    /// Bluetooth events are attached here only if Bluetooth is available at construction. Otherwise
    /// they are attached later, when the provider reports a new BLE hearing system.
    /// </summary>
    private void RegisterToEvents()
    {
        if (_hearingSystemProvider.BluetoothAvailable)
        {
            RegisterBluetoothEvents();
        }
        _hearingSystemProvider.BleHearingSystemChanged += OnBleHearingSystemChanged;
        _programService.ProgramChangedByUser += OnProgramChangedByUser;
    }

    private void RegisterBluetoothEvents()
    {
        // Does nothing when there is no current hearing system.
        if (HearingSystem is null) return;
        HearingSystem.Volume().Changed += OnVolumeChanged;
        HearingSystem.DeviceState().ConnectionStatusChanged += OnConnectionStateChanged;
    }

    /// <summary>
    /// Takes the old system explicitly, because by the time of the change HearingSystem already
    /// returns the new one, or null.
    /// </summary>
    private void UnRegisterBluetoothEvents(IHearingSystem bleHearingSystem)
    {
        bleHearingSystem.Volume().Changed -= OnVolumeChanged;
        bleHearingSystem.DeviceState().ConnectionStatusChanged -= OnConnectionStateChanged;
    }

    /// <summary>
    /// Acts only when Bluetooth is not connected on the master side. It then reports a connected
    /// state and pushes the service's default volume to each side the provider has: left, right or
    /// both. As an async void handler, it is not awaited by the event raiser.
    /// </summary>
    private async void OnProgramChangedByUser(object? sender, ProgramInfoChangedArgs e)
    {
        if (_hearingSystemProvider.BluetoothConnected(_hearingSystemProvider.MasterSide))
        {
            return;
        }

        _logger.LogInformation("Program changed to {ProgramId} by user, Now Refreshing Volume view", e.ProgramId);
        await HandleConnectionStateChange(true);
        var defaultVolumeValue = _volumeService.DefaultVolumeValue;
        if (_hearingSystemProvider.HasSide(Side.Left))
        {
            VolumeChanged(defaultVolumeValue, Side.Left);
        }
        if (_hearingSystemProvider.HasSide(Side.Right))
        {
            VolumeChanged(defaultVolumeValue, Side.Right);
        }
    }

    /// <summary>
    /// A null new system means disconnection: handlers are removed from the old system and no
    /// callback runs. Otherwise handlers are attached to the current system and a connected state
    /// is reported.
    /// </summary>
    private async void OnBleHearingSystemChanged(object? sender, BleHearingSystemChangedEventArgs args)
    {
        _logger.LogInformation("OnBleHearingSystemChanged() : Hearing system changed to {NewHearingSystem}",
            args.NewHearingSystem?.ToString());

        if (args.NewHearingSystem is null)
        {
            UnRegisterBluetoothEvents(args.OldHearingSystem);
            return;
        }
        RegisterBluetoothEvents();
        await HandleConnectionStateChange(true);
    }

    private async void OnConnectionStateChanged(object? sender, ConnectionStatusChangedArgs e)
    {
        _logger.LogInformation("Connection State changed to {ConnectionStatus}, side {Side}",
            e.ConnectionStatus, e.Side);
        // When Bluetooth is unavailable, status changes are logged but not forwarded.
        if(!_hearingSystemProvider.BluetoothAvailable)
            return;
        // Stopping is ignored, Connected reports true, and every other status reports false.
        if (e.ConnectionStatus == ConnectionStatus.Stopping)
        {
            return;
        }
        await HandleConnectionStateChange(e.ConnectionStatus == ConnectionStatus.Connected);
    }

    /// <summary>
    /// A missing slider value is reported as 0, using the side given in the event.
    /// </summary>
    private void OnVolumeChanged(object? sender, VolumeChangedArgs e)
    {
        _logger.LogInformation("Volume changed to {Volume},{Side}", e.Volume, HearingSystem!.ToString(e.Side));
        VolumeChanged(e.Volume.SliderValue.GetValueOrDefault(), e.Side);
    }
}
