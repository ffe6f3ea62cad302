/*
 * Debug view model that shows wellbeing data-logging readouts as bindable strings and a snapshot
 * object. Initialize or the ReloadDeviceReadoutData command runs one refresh, which reads two
 * configuration values, then the mobility-class snapshot, then the data-logging reset time, in
 * that order. Each result goes through a property setter that raises PropertyChanged. IsRefreshing
 * keeps refreshes from overlapping, and the two device reads are skipped when there is no hearing
 * system or the readout side is not connected.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.Wellbeing.Data.DeviceReadout.ViewModels;

public class DeviceReadoutDebugViewModel : INotifyPropertyChanged
{
    #region Properties

    private string _latestFitPacketReceived;
    public string LatestFitPacketReceived
    {
        get => _latestFitPacketReceived;
        set
        {
            _latestFitPacketReceived = value;
            OnPropertyChanged();
        }
    }

    private bool _isRefreshing;
    public bool IsRefreshing
    {
        get => _isRefreshing;
        set
        {
            _isRefreshing = value;
            OnPropertyChanged();
        }
    }

    private string _latestOpTime;
    public string LatestOperationTime
    {
        get => _latestOpTime;
        set
        {
            _latestOpTime = value;
            OnPropertyChanged();
        }
    }

    private DataLoggingWellbeingDto _longTermData;
    [ExcludeFromCodeCoverage]
    public DataLoggingWellbeingDto LongTermData
    {
        get => _longTermData;
        set
        {
            _longTermData = value;
            OnPropertyChanged();
        }
    }

    private string _dataLoggingResetTimestamp;
    public string DataLoggingResetTimestamp
    {
        get => _dataLoggingResetTimestamp;
        set
        {
            _dataLoggingResetTimestamp = value;
            OnPropertyChanged();
        }
    }

    #endregion

    #region INotifyPropertyChanged

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// CallerMemberName supplies the calling setter's name, so each property raises PropertyChanged
    /// for itself without passing a string.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion

    #region Initialization
    private readonly IConfigurationService _configurationService;
    IHearingSystem _bleHearingSystem;
    private IBleHearingSystemProvider _bleHearingSystemProvider;

    [ExcludeFromCodeCoverage]
    public DeviceReadoutDebugViewModel(
        IConfigurationService configurationService,
        IBleHearingSystemProvider bleHearingSystemProvider
        )
    {
        _configurationService = configurationService;
        _bleHearingSystemProvider = bleHearingSystemProvider;

        // The hearing system is taken from the provider only once; later reads use this stored
        // instance, and a null here makes both device reads return early.
        _bleHearingSystem = _bleHearingSystemProvider.BleHearingSystem;

        // CanExecute always returns true, so only the IsRefreshing check limits repeated reloads.
        ReloadDeviceReadoutData = new Command(async () => await HandleReloadDeviceReadoutData(), () => true);
    }

    public void Initialize()
    {
        // Execute starts the async refresh and returns at its first incomplete await, without
        // waiting for it to finish.
        ReloadDeviceReadoutData.Execute(null);
    }
    #endregion

    [ExcludeFromCodeCoverage]
    public ICommand ReloadDeviceReadoutData { get; private set; }


    private async Task HandleReloadDeviceReadoutData()
    {
        if (IsRefreshing)
        {
            return;
        }

        // The flag is set before the first await, so a second run started while this one is
        // awaiting sees true and returns at once.
        IsRefreshing = true;
        try
        {
            // An exception in any of these reads skips the ones after it, and nothing is displayed
            // for the failure.
            await ReadFetchingConfig();
            await ReadLongTermData();
            await ReadDataLoggingResetTimestamp();
        }
        catch (Exception)
        {
            // A failed read leaves the shown values as they were.
        }
        finally
        {
            IsRefreshing = false;
        }
    }

    private async Task ReadFetchingConfig()
    {
        var operationTime = await _configurationService.GetConfiguration<int>(ConfigurationKeys.LatestFitPacketOperationTime);
        LatestOperationTime = $"{operationTime}";

        var time = await _configurationService.GetConfiguration<DateTime>(ConfigurationKeys.LatestFitPacketReceived);
        // The "s" format gives the sortable yyyy-MM-ddTHH:mm:ss form, with no fractional seconds
        // and no offset.
        LatestFitPacketReceived = $"{time:s}";
    }


    [ExcludeFromCodeCoverage]
    private async Task ReadLongTermData()
    {
        if (_bleHearingSystem == null)
        {
            return;
        }

        // Data is read only from the side the wellbeing service reports as the readout side, and
        // only while that side is Connected.
        var side = await _bleHearingSystem.Wellbeing().GetReadoutSide();
        if (_bleHearingSystem.DeviceState().GetConnectionStatus(side) != ConnectionStatus.Connected)
        {
            return;
        }

        using var cts = new CancellationTokenSource();
        var data = await _bleHearingSystem.Wellbeing().GetSnapshotMobilityClassesAsync(side, cts.Token);
        LongTermData = data;
    }

    private async Task ReadDataLoggingResetTimestamp()
    {
        if (_bleHearingSystem == null)
        {
            return;
        }

        var side = await _bleHearingSystem.Wellbeing().GetReadoutSide();
        if (_bleHearingSystem.DeviceState().GetConnectionStatus(side) != ConnectionStatus.Connected)
        {
            return;
        }

        // Unlike the snapshot read, this call is cancelled after five seconds.
        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5));
        var timestamp = await _bleHearingSystem.Wellbeing().GetDataLoggingResetTimeStampAsync(side, cts.Token);
        // The value is treated as seconds since the Unix epoch with a zero offset; for example,
        // 86400 becomes midnight one day after the epoch.
        var dt = DateTimeOffset.FromUnixTimeSeconds(timestamp);
        DataLoggingResetTimestamp = $"{dt:s}";
    }
}
