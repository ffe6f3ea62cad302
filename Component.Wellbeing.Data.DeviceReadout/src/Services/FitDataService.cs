/*
 * Reads fit packets and long-term activity from connected hearing aids each time a readout trigger
 * fires, and passes the results to the store service. A one-slot semaphore runs triggers one at a
 * time. Each run compares the device's operation timer and serial number with the values saved in
 * configuration. An initial run (no saved timer, or a changed hearing aid) only resets metrics and
 * saves a baseline. Other runs read one packet per timer step, capped at 96, retrying each read
 * and skipping consecutive duplicates, then store everything. The saved metadata becomes the
 * "previous" values for the next trigger.
 */
using System.Diagnostics.CodeAnalysis;
using Component.Contracts;
using Component.Wellbeing.Contracts.Models.WellbeingEventArgs;
using Component.Wellbeing.Contracts.Services;
using Component.Wellbeing.Data.DeviceReadout.Interfaces.Services;
using Component.Wellbeing.Data.DeviceReadout.Interfaces.Utils;
using Component.Wellbeing.Data.DeviceReadout.Models;
using Component.Wellbeing.Data.DeviceReadout.Utils;
using Microsoft.Extensions.Logging;
using ObjectsComparer;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Services;

public class FitDataService : IFitDataService
{
    /// <summary>
    /// Wait applied before reading when the trigger reason is Timer.
    /// </summary>
    private const int ReadoutDelayInMilliSeconds = 30000;
    private readonly IFitDataReadout _fitDataReadout;
    private readonly IConfigurationService _configurationService;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IDataReadoutLifecycle _dataReadoutLifecycle;
    private readonly IFitDataStoreService _fitDataStoreService;
    private readonly IWellbeingDataTrackingService _wellbeingDataTrackingService;
    private readonly ITaskService _taskService;
    private readonly ILogger<FitDataService> _logger;
    private readonly IHearingAidChangeService _hearingAidChangeService;

    /// <summary>
    /// Upper bound on packets per readout; both the timer difference and the duplicate extension in
    /// ReadFitPackets are clamped to it.
    /// </summary>
    private const int FitPacketRingBufferSize = 96;
    /// <summary>
    /// Attempts per packet offset; if all 15 return null, ReadFitPackets returns null and the whole
    /// readout is dropped.
    /// </summary>
    private const int NumberOfRetries = 15;
    /// <summary>
    /// One slot, so overlapping triggers queue here instead of reading the device in parallel.
    /// </summary>
    private readonly SemaphoreSlim _semaphoreSlim = new(1, 1);
    /// <summary>
    /// Decides whether a packet repeats the previously kept one; configured in the constructor.
    /// </summary>
    private readonly Comparer _comparer;

    public event EventHandler<InitialReadoutCompleteEventArgs> InitialReadoutComplete
    {
        // Invoking the new handler right away lets a late subscriber learn the current state; the
        // flag it receives is false until an initial readout has finished.
        add
        {
            _initialReadoutComplete += value;
            value?.Invoke(this, new InitialReadoutCompleteEventArgs(_isInitialReadoutComplete));
        }
        remove => _initialReadoutComplete -= value;
    }

    /// <summary>
    /// Set to true only by the initial-readout branch and never cleared here.
    /// </summary>
    private bool _isInitialReadoutComplete;
    private event EventHandler<InitialReadoutCompleteEventArgs> _initialReadoutComplete;

    public FitDataService(IFitDataReadout fitDataReadout,
        IConfigurationService configurationService,
        IDateTimeProvider dateTimeProvider,
        IDataReadoutLifecycle dataReadoutLifecycle,
        IFitDataStoreService fitDataStoreService,
        IFitPacketReadoutTrigger fitPacketReadoutTrigger,
        IWellbeingDataTrackingService wellbeingDataTrackingService,
        ITaskService taskService,
        ILogger<FitDataService> logger,
        IHearingAidChangeService hearingAidChangeService)
    {
        _fitDataReadout = fitDataReadout;
        _configurationService = configurationService;
        _dateTimeProvider = dateTimeProvider;
        _dataReadoutLifecycle = dataReadoutLifecycle;
        _fitDataStoreService = fitDataStoreService;
        _wellbeingDataTrackingService = wellbeingDataTrackingService;
        _taskService = taskService;
        _logger = logger;
        _hearingAidChangeService = hearingAidChangeService;

        _comparer = new Comparer();
        // Packets that differ only in DataLoggingLatestFitMinute still count as duplicates.
        _comparer.IgnoreMember(() => new FitPacketDto().DataLoggingLatestFitMinute);

        // Every PollFitPackets event starts a readout through OnReadoutTriggered.
        fitPacketReadoutTrigger.PollFitPackets += OnReadoutTriggered;
    }

    [ExcludeFromCodeCoverage]
    private async void OnReadoutTriggered(object sender, FitPacketReadoutTriggerEventArgs args)
    {
        try
        {
            await _semaphoreSlim.WaitAsync();
            await OnReadoutTriggeredInternal(sender, args);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Readout aborted");
        }
        finally
        {
            _semaphoreSlim.Release();
        }
    }

    /// <summary>
    /// Contains the readout logic without the semaphore; the caller must serialize calls.
    /// </summary>
    internal async Task OnReadoutTriggeredInternal(object sender, FitPacketReadoutTriggerEventArgs args)
    {
        try
        {
            _logger.LogDebug("FitPacket readout triggered");

            var areHearingAidConnected = await _fitDataReadout.AreHearingAidsConnected();
            if (!areHearingAidConnected)
            {
                _logger.LogDebug("Hearing Aids are not connected - skip readout");
                return;
            }

            var readoutMetaData = await GetReadoutMetaData();
            // args may be null, which leaves ReadoutReason null, so no Timer delay applies.
            readoutMetaData.ReadoutReason = args?.ReadoutReason;

            // An initial run reads no packets and only records the current timer as the baseline.
            // The next run then counts packets from that point.
            if (IsInitialReadout(readoutMetaData))
            {
                // The reset comes first because it deletes the timer and fetch-time settings,
                // which StoreReadoutMetaData then writes again with current values.
                await _fitDataStoreService.ResetReadoutMetrics();
                LoggerExtension.LogWithCustomDimensions(_logger, LogLevel.Information,
                    "FitPacket readout - initial readout -> skip",
                    GetReadoutCustomDimensions(readoutMetaData));
                await _fitDataStoreService.StoreReadoutMetaData(readoutMetaData);
                _isInitialReadoutComplete = true;
                RaiseInitialReadoutCompleteEvent();
                return;
            }

            // Example: previous 100 and current 130 gives 30 packets; current 300 gives min(200,
            // 96) = 96.
            var numberOfPacketsRead = GetNumberOfPacketsToRead(readoutMetaData);
            await PerformReadout(numberOfPacketsRead, readoutMetaData);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "FitPacket readout aborted");
        }
    }

    private async Task PerformReadout(int numberOfPacketsToRead, ReadoutMetaData readoutMetaData)
    {
        // With zero packets, no delay or lifecycle events occur and nothing is stored, so the old
        // baseline stays.
        if (numberOfPacketsToRead == 0) return;

        try
        {
            if (readoutMetaData.ReadoutReason == FitPacketReadoutTriggerReason.Timer)
            {
                _logger.LogDebug("OTC changed. Delaying FitPacket readout.");
                // The delay runs while the semaphore is held, so queued triggers wait at least 30
                // s.
                await _taskService.Delay(ReadoutDelayInMilliSeconds);
            }

            LoggerExtension.LogWithCustomDimensions(_logger, LogLevel.Information, "FitPacket readout - Start",
                GetReadoutCustomDimensions(readoutMetaData));

            // Reports the planned count; duplicate skipping can make ReadFitPackets read more
            // offsets than this.
            _dataReadoutLifecycle.InvokeDataReadoutStarted(numberOfPacketsToRead);

            var fitPackets = await ReadFitPackets(numberOfPacketsToRead);
            var longTermActivity = await ReadLongTermActivity();

            // Either result being null ends the readout without storing anything, so the next run
            // measures again from the same previous timer.
            if (fitPackets == null || longTermActivity == null)
            {
                _logger.LogInformation("FitPacket readout - Aborted");
                return;
            }

            await TrackReadoutEvent(readoutMetaData);

            _logger.LogInformation("FitPacket readout - End");

            await StoreData(fitPackets, longTermActivity, readoutMetaData);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to perform readout");
        }
        finally
        {
            // Runs in finally, so listeners get Ended on the normal, aborted and exception paths
            // alike.
            _dataReadoutLifecycle.InvokeDataReadoutEnded();
        }
    }

    /// <summary>
    /// Fetch times use an invariant format so logged values do not depend on device culture.
    /// </summary>
    private static Dictionary<string, string> GetReadoutCustomDimensions(ReadoutMetaData readoutMetaData)
    {
        return new Dictionary<string, string>
        {
            { "ReadoutReason", readoutMetaData.ReadoutReason },
            { "PreviousOperationTime", readoutMetaData.PreviousOperationTime.ToString() },
            { "CurrentOperationTime", readoutMetaData.CurrentOperationTime.ToString() },
            { "PreviousFetchTimeStart", readoutMetaData.PreviousFetchTimeStart.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) },
            { "CurrentFetchTimeStart", readoutMetaData.CurrentFetchTimeStart.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) },
            { "PreviousSerialNumber", readoutMetaData.PreviousSerialNumber },
            { "CurrentSerialNumber", readoutMetaData.CurrentSerialNumber },
            { "HearingAidHasChanged", readoutMetaData.HearingAidHasChanged.ToString() }
        };
    }

    private async Task TrackReadoutEvent(ReadoutMetaData readoutMetaData)
    {
        await _wellbeingDataTrackingService.TrackEvent(
            "WellbeingReadout", new Dictionary<string, object>
            {
                { "CurrentReadoutTime", readoutMetaData.CurrentFetchTimeStart },
                { "PreviousReadoutTime", readoutMetaData.PreviousFetchTimeStart },
                { "CurrentOperationTime", readoutMetaData.CurrentOperationTime },
                { "PreviousOperationTime", readoutMetaData.PreviousOperationTime },
                { "ReadoutReason", readoutMetaData.ReadoutReason }
            }
        );
    }

    internal static bool IsInitialReadout(ReadoutMetaData readoutMetaData)
    {
        // A stored previous timer of 0 is treated as having no baseline.
        return readoutMetaData.PreviousOperationTime == 0 || readoutMetaData.HearingAidHasChanged;
    }

    private static int GetNumberOfPacketsToRead(ReadoutMetaData readoutMetaData)
    {
        // If current OTC is smaller or equals previous, which should not be able to happen, return 0.
        if (readoutMetaData.PreviousOperationTime >= readoutMetaData.CurrentOperationTime)
        {
            return 0;
        }

        // The difference is exact below the cap; older packets beyond 96 are not read, and
        // FitDataStoreService records them as missed time.
        return Math.Min(readoutMetaData.CurrentOperationTime - readoutMetaData.PreviousOperationTime,
            FitPacketRingBufferSize);
    }

    private async Task<ReadoutMetaData> GetReadoutMetaData()
    {
        // Taken before any device reads, so it marks when the readout started.
        var currentFetchStartTime = _dateTimeProvider.Now;

        // Cast to int because the previous timer is stored as int and the two are subtracted.
        int currentOperationTime = (int)await _fitDataReadout.ReadOperationTimer();
        uint latestFitMinute = await ReadLatestFitMinute();
        DateTime previousFetchStartTime = await _configurationService.GetConfiguration<DateTime>(ConfigurationKeys.LatestFitPacketReceived);
        var previousOperationTime = await _configurationService.GetConfiguration<int>(ConfigurationKeys.LatestFitPacketOperationTime);

        var previousSerialNumber = await _configurationService.GetConfiguration<string>(ConfigurationKeys.LatestSerialNumber);
        var currentSerialNumber = await _fitDataReadout.ReadCurrentSerialNumber();

        // A true result makes the run initial; a serial that differs but is rejected by the change
        // service does not.
        var hearingAidHasChanged = await _hearingAidChangeService.HearingAidHasChanged(previousSerialNumber, currentSerialNumber);

        _logger.LogDebug($"PreviousOperationTime: {previousOperationTime}, CurrentOperationTime: {currentOperationTime}");

        return new ReadoutMetaData
        {
            CurrentFetchTimeStart = currentFetchStartTime,
            CurrentOperationTime = currentOperationTime,
            PreviousFetchTimeStart = previousFetchStartTime,
            PreviousOperationTime = previousOperationTime,
            LatestFitMinute = latestFitMinute,
            PreviousSerialNumber = previousSerialNumber,
            CurrentSerialNumber = currentSerialNumber,
            HearingAidHasChanged = hearingAidHasChanged
        };
    }

    /// <summary>
    /// A zero from the device is replaced with 7 before it goes into the metadata and the stored
    /// packets.
    /// </summary>
    private async Task<uint> ReadLatestFitMinute()
    {
        var value = await _fitDataReadout.ReadLatestFitMinute();

        // Set reasonable default if update of latest fit minute fails
        return value == 0 ? 7u : value; 
    }

    private Task<DataLoggingWellbeingDto> ReadLongTermActivity()
    {
        return _fitDataReadout.ReadLongTermActivity();
    }

    /// <summary>
    /// Reads offsets 0..n-1 and compares each packet only with the last kept one. Example: n = 3
    /// and offset 1 equals offset 0; n becomes 4, and offsets 0, 2 and 3 are kept. Progress reports
    /// the offset, not the kept count.
    /// </summary>
    private async Task<List<FitPacketDto>> ReadFitPackets(int numberOfPacketsToRead)
    {
        var fitPackets = new List<FitPacketDto>();
        FitPacketDto previousFitPacket = null;
        var offset = 0;

        while (offset < numberOfPacketsToRead)
        {
            var fitPacket = await ReadFitPacketWithRetries((uint)offset);
            if (fitPacket == null)
            {
                // A single offset that fails every retry discards all packets read so far.
                return null;
            }

            if (_comparer.Compare(fitPacket, previousFitPacket))
            {
                // Raise numberOfPacketsToRead by 1 each time a packet is skipped because of
                // duplicate content. This way there is no need to retry. Instead we add 
                // one more packet to be fetched on each skipped packet.
                _logger.LogDebug(
                    $"Packet with offset {offset} already exists - skip packet");
                numberOfPacketsToRead = Math.Min(numberOfPacketsToRead + 1, FitPacketRingBufferSize);
            }
            else
            {
                fitPackets.Add(fitPacket);
                _dataReadoutLifecycle.InvokeDataReadoutProgress(offset);
                previousFitPacket = fitPacket;
            }

            offset++;
        }

        return fitPackets;
    }

    private Task<FitPacketDto> ReadFitPacketWithRetries(uint offset = 0)
    {
        return WithRetries(NumberOfRetries, async () =>
        {
            return await _fitDataReadout.ReadFitPacket(offset);
        });
    }

    /// <summary>
    /// Calls readout up to numberOfRetries times with no pause, returning the first non-null
    /// result. Returns default (null for the packet type) if every attempt fails or the count is 0
    /// or less. Exceptions are not retried; they propagate to PerformReadout.
    /// </summary>
    private async Task<T> WithRetries<T>(int numberOfRetries, Func<Task<T>> readout)
    {
        var retry = 0;
        while (retry < numberOfRetries)
        {
            var result = await readout();
            if (!Equals(result, null))
            {
                return result;
            }

            retry++;
        }

        return default;
    }

    /// <summary>
    /// Metadata is saved after the packets, so an exception in the first two calls leaves the old
    /// baseline and timer in configuration.
    /// </summary>
    private async Task StoreData(List<FitPacketDto> fitPackets, DataLoggingWellbeingDto longTermData, ReadoutMetaData readoutMetaData)
    {
        await _fitDataStoreService.StoreLongTermActivity(longTermData);
        await _fitDataStoreService.StoreFitPackets(fitPackets, readoutMetaData);
        await _fitDataStoreService.StoreReadoutMetaData(readoutMetaData);
        await _fitDataStoreService.StoreMissingOperationTime(readoutMetaData);
    }

    private void RaiseInitialReadoutCompleteEvent()
    {
        // Sends the current flag, which is true at the only call site.
        _initialReadoutComplete?.Invoke(this, new InitialReadoutCompleteEventArgs(_isInitialReadoutComplete));
    }
}
