using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Helpers.EventArgs;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.RemoteControl.Services;

/// <summary>
/// Follows the streaming and connection events of whichever Bluetooth hearing system is current
/// and passes them on with the new values read from it.
/// </summary>
internal class StreamingEventsHandler : IStreamingEventsHandler
{
    private readonly IHearingSystemProvider _hearingSystemProvider;
    private readonly ILogger<StreamingEventsHandler> _logger;

    public StreamingEventsHandler(IHearingSystemProvider hearingSystemProvider, ILogger<StreamingEventsHandler> logger)
    {
        _hearingSystemProvider = hearingSystemProvider;
        _logger = logger;
        if (_hearingSystemProvider.BluetoothAvailable)
        {
            Register(_hearingSystemProvider.BleHearingSystem);
        }

        _hearingSystemProvider.BleHearingSystemChanged += OnBleHearingSystemChanged;
    }

    public event EventHandler Connected;

    public event EventHandler Disconnected;

    public event EventHandler<ValueChangedEventArgs<StreamingSource>> SourceChanged;

    public event EventHandler<ValueChangedEventArgs<bool>> StreamingDeviceAvailabilityChanged;

    public event EventHandler<ValueChangedEventArgs<int>> VolumeChanged;

    public event Func<Task> Refresh;

    private async void OnBleHearingSystemChanged(object? sender, BleHearingSystemChangedEventArgs args)
    {
        if (args.OldHearingSystem is not null)
        {
            Unregister(args.OldHearingSystem);
        }

        if (args.NewHearingSystem is null)
        {
            Disconnected?.Invoke(this, System.EventArgs.Empty);
            return;
        }

        Register(args.NewHearingSystem);
        if (Refresh is not null)
        {
            await Refresh.Invoke();
        }
    }

    private void Register(IHearingSystem hearingSystem)
    {
        hearingSystem.Streaming().SourceChanged += OnSourceChanged;
        hearingSystem.Streaming().VolumeChanged += OnVolumeChanged;
        hearingSystem.Streaming().DeviceAvailabilityChanged += OnDeviceAvailabilityChanged;
        hearingSystem.DeviceState().ConnectionStatusChanged += OnConnectionStatusChanged;
    }

    private void Unregister(IHearingSystem hearingSystem)
    {
        hearingSystem.Streaming().SourceChanged -= OnSourceChanged;
        hearingSystem.Streaming().VolumeChanged -= OnVolumeChanged;
        hearingSystem.Streaming().DeviceAvailabilityChanged -= OnDeviceAvailabilityChanged;
        hearingSystem.DeviceState().ConnectionStatusChanged -= OnConnectionStatusChanged;
    }

    private void OnConnectionStatusChanged(object? sender, ConnectionStatusChangedArgs e)
    {
        if (e.Side != _hearingSystemProvider.MasterSide)
        {
            return;
        }

        if (e.ConnectionStatus == ConnectionStatus.Connected)
        {
            Connected?.Invoke(this, System.EventArgs.Empty);
        }
        else if (e.ConnectionStatus == ConnectionStatus.Disconnected)
        {
            Disconnected?.Invoke(this, System.EventArgs.Empty);
        }
    }

    private async void OnSourceChanged(object? sender, StreamingChangedArgs e)
    {
        var source = await _hearingSystemProvider.BleHearingSystem.Streaming().GetSourceAsync(e.Side);
        _logger.LogInformation("Streaming source of {Side} changed to {Source}", e.Side, source);
        SourceChanged?.Invoke(this, new ValueChangedEventArgs<StreamingSource>(source, e.Side));
    }

    private async void OnVolumeChanged(object? sender, StreamingChangedArgs e)
    {
        var volume = await _hearingSystemProvider.BleHearingSystem.Streaming().GetVolumeAsync(e.Side);
        VolumeChanged?.Invoke(this, new ValueChangedEventArgs<int>(volume.SliderValue, e.Side));
    }

    private async void OnDeviceAvailabilityChanged(object? sender, StreamingChangedArgs e)
    {
        var devices = await _hearingSystemProvider.BleHearingSystem.Streaming().GetAvailableDevicesAsync(e.Side);
        StreamingDeviceAvailabilityChanged?.Invoke(this, new ValueChangedEventArgs<bool>(devices?.NumberOfTvBoxes > 0, e.Side));
    }
}
