/*
 * Wraps one side of a Bluetooth hearing system so it can be connected, prepared for programming,
 * and sent raw request and answer frames. Connect repeatedly waits for the link, checks bonding,
 * then runs Init, which stops and restarts the programming service for that side. The wait is
 * completed either by a connection-status event or by cancellation through a shared
 * TaskCompletionSource. Once subscribed, a reconnect event also starts Init in the background, and
 * a semaphore keeps the two Init paths from overlapping. I2CSendFrame then writes frames through
 * the started service and turns failures into TaltalinProgrammingServiceException.
 */
using System.Diagnostics.CodeAnalysis;
using Component.CloudProMobile.BleHearingAidAccess.Contracts;
using Component.CloudProMobile.BleHearingAidAccess.Exceptions;
using Microsoft.Extensions.Logging;
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Exceptions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;
using AsyncAwaitBestPractices;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Text.Json;

namespace Component.CloudProMobile.BleHearingAidAccess;

public class BleHearingAid : IBleHearingAid, IDisposable
{
    private readonly IHearingSystem _hearingSystem;
    private readonly ILogger<BleHearingAid> _logger;
    private readonly string _id;
    /// <summary>
    /// Allows one Init run at a time, so the stop and start calls from Connect and from the
    /// reconnect event never interleave.
    /// </summary>
    private readonly SemaphoreSlim _initSemaphoreSlim = new(1, 1);
    /// <summary>
    /// Set by each WaitForHearingAidToConnect call that has to wait, and completed by either the
    /// connect event or cancellation. Only the most recent wait is tracked.
    /// </summary>
    private TaskCompletionSource<bool>? _connectionTaskCompletionSource;
    private bool _disposed;

    private const string LogKeyResult = "Result";
    private const string LogKeyDetails = "Details";
    private const string LogKeyId = "Id";
    
    public BleHearingAid(IHearingSystem hearingSystem, Side side, ILogger<BleHearingAid> logger)
    {
        _hearingSystem = hearingSystem;
        Side = side;
        _logger = logger;
        // The side's address is the identifier used in log messages and as the id in the
        // hearing-aid exceptions.
        _id = hearingSystem.DiscoveryInformation().GetAddress(Side);
    }
    
    private ITaltalinProgrammingServiceExtension TaltalinProgrammingService => _hearingSystem.TaltalinProgrammingService();
    private ConnectionStatus ConnectionStatus => _hearingSystem.DeviceState().GetConnectionStatus(Side);

    public bool IsConnected => ConnectionStatus == ConnectionStatus.Connected;
    public BondState BondState => _hearingSystem.DeviceState().GetBondState(Side);
    public Side Side { get; }

    public async Task<bool> Connect(int timeoutMs, int retries)
    {
        LogAndPopulate(LogLevel.Information, "START", new Dictionary<string, string>
        {
            [LogKeyId] = _hearingSystem.DiscoveryInformation().GetGuid(Side).ToString(),
            ["timeoutMs"] = timeoutMs.ToString(CultureInfo.InvariantCulture),
            ["retries"] = retries.ToString(CultureInfo.InvariantCulture),
        });
        
        // One budget covers all attempts: timeoutMs 5000 with retries 3 gives 15000 ms in total.
        // The loop keeps retrying until that time runs out rather than counting attempts.
        using var cts = new CancellationTokenSource(timeoutMs * retries);
        
        #pragma warning disable CA1416 // This call site is reachable on all platforms. 'CancellationTokenRegistration.CancellationTokenRegistration()' is unsupported on: 'ios'
        // Only logs a warning when the whole budget expires; the loop itself stops through
        // IsCancellationRequested.
        var registration = cts.Token.Register(() => LogAndPopulate(LogLevel.Warning, $"Exceeded timeout of {timeoutMs * retries} msec."));
        #pragma warning restore CA1416 // This call site is reachable on all platforms. 'CancellationTokenRegistration.CancellationTokenRegistration()' is unsupported on: 'ios'
        
        // Each pass waits for a connection and then tries Init. A failed Init sends control back
        // here, and since the wait returns false only after cancellation, the loop ends when the
        // budget expires.
        while (!cts.IsCancellationRequested)
        {
            var connected = await Connect(cts.Token);
            if (connected)
            {
                // A connected but unbonded side throws BleHearingAidNotPairedException out of
                // Connect instead of being retried.
                ThrowIfNotBonded();
                var hasInit = await Init(cts.Token);

                if (hasInit)
                {
                    LogAndPopulate(LogLevel.Information, "END", new Dictionary<string, string>
                    {
                        [LogKeyResult] = "True"
                    });
                    await registration.DisposeAsync();
                    return true;
                }
            }
        }
        
        LogAndPopulate(LogLevel.Information, "END", new Dictionary<string, string>
        {
            [LogKeyResult] = "False",
        });

        return false;
    }

    /// <summary>
    /// The length of answer sets both the expected response size and how many bytes are copied
    /// back. If the response is shorter, Array.Copy throws, and the general catch reports this as
    /// CommandFailed.
    /// </summary>
    public async Task I2CSendFrame(byte[] request, byte[] answer, int transceiveTimeout = 0)
    {
        try
        {
            var requestObject = new TaltalinProgrammingRequest(request, answer.Length);
            
            LogAndPopulate(LogLevel.Information, $"I2CSendFrame request length {requestObject.Data.Length} for {Side} HI [{_id}]");
            LogAndPopulate(LogLevel.Information, $"I2CSendFrame expected answer.Length {answer.Length} for {Side} HI [{_id}]");

            TaltalinProgrammingResponse response;
            
            // A transceiveTimeout of 0 means the write has no time limit.
            using (var cts = transceiveTimeout == 0 ? new CancellationTokenSource() : new CancellationTokenSource(transceiveTimeout))
            {
	            response = await TaltalinProgrammingService.WriteAsync(Side, requestObject, cts.Token);
	            LogAndPopulate(LogLevel.Information, $"HI programming response received with length {response.Data.Length} for {Side} HI [{_id}]");
            }

            Array.Copy(response.Data, answer, answer.Length);

            LogAndPopulate(LogLevel.Information, $"IICSendFrame response length is {answer.Length} of {Side} HI", new Dictionary<string, string>
            {
              [LogKeyDetails] = "Data: " + BitConverter.ToString(answer)
            });
        }
        catch (OperationCanceledException)
        {
            // Cancellation is reported as EndConnection if the side is now disconnected, otherwise
            // as Timeout. This throw comes from a sibling catch, so the general catch below does
            // not wrap it again.
            var exception = ConnectionStatus == ConnectionStatus.Disconnected
                ? new TaltalinProgrammingServiceException(CloudProErrorCode.EndConnection, $"{nameof(I2CSendFrame)}: {Side} HI got disconnected")
                : new TaltalinProgrammingServiceException(CloudProErrorCode.Timeout, $"{nameof(I2CSendFrame)}: Timeout for {Side} HI occured");

            LogAndPopulate(LogLevel.Error, $"Something went wrong! Exception: {exception}");

            throw exception;
        }
        catch (Exception ex)
        {
            LogAndPopulate(LogLevel.Error, $"Error in IICSendFrame for {Side} HI [{_id}]. Exception: {ex}", new Dictionary<string, string>
            {
                [LogKeyDetails] = ex.Message
            });

            // TaltalinProgrammingServiceException passes through unchanged; any other exception is
            // wrapped as CommandFailed with the original kept as the inner exception.
            if (ex is TaltalinProgrammingServiceException)
            {
                throw;
            }

            throw new TaltalinProgrammingServiceException(CloudProErrorCode.CommandFailed, ex.Message, ex);
        }
    }
    
    public async Task StopProgrammingService()
    {
        try
        {
            // Runs without cancellation. Only a BluetoothException is logged and swallowed; any
            // other exception reaches the caller.
            var response = await TaltalinProgrammingService.StopAsync(Side, CancellationToken.None);

            LogAndPopulate(LogLevel.Information, $"Programming service for {Side} HI [{_id}] stopped, status: {response}");
        }
        catch (BluetoothException ex)
        {
            LogAndPopulate(LogLevel.Error, $"Something went wrong! Exception: {ex}", GetBleWrapperExceptionsDetails(ex));
        }
    }

    public void SubscribeToConnectionStateChanged()
    {
        _hearingSystem.DeviceState().ConnectionStatusChanged += OnConnectionStatusChanged;
    }

    public void UnsubscribeFromConnectionStateChanged()
    {
        _hearingSystem.DeviceState().ConnectionStatusChanged -= OnConnectionStatusChanged;
    }

    private void OnConnectionStatusChanged(object? sender, ConnectionStatusChangedArgs e)
    {
        // The event fires for both sides, so changes for the other side are ignored.
        if (e.Side != Side)
        {
            return;
        }
        
        LogAndPopulate(LogLevel.Information, $"{nameof(ConnectionStatus)} of {Side} HI [{_id}] changed: {e.ConnectionStatus}");

        if (e.ConnectionStatus != ConnectionStatus.Connected)
        {
            return;
        }

        // Releases any pending connection wait with true and then also starts Init in the
        // background, so a reconnect restores the programming service.
        _connectionTaskCompletionSource?.TrySetResult(true);
        InitOnConnectionStatusChanged();
    }
    
    private async Task<bool> Connect(CancellationToken token)
    {
        LogAndPopulate(LogLevel.Information, "private START");
        
        var result = await WaitForHearingAidToConnect(token);
        
        LogAndPopulate(LogLevel.Information, "private END", new Dictionary<string, string>
        {
            [LogKeyResult] = result.ToString(CultureInfo.InvariantCulture),
            [LogKeyDetails] = _hearingSystem.ToString(Side)
        });
        
        return result;
    }

    [ExcludeFromCodeCoverage]
    private async Task<bool> WaitForHearingAidToConnect(CancellationToken cancellationToken)
    {
        if (IsConnected)
        {
            LogAndPopulate(LogLevel.Information, "Is already connected.", new Dictionary<string, string>
            {
                [LogKeyDetails] = _hearingSystem.ToString(Side),
                [LogKeyResult] = "True"
            });
            
            return true;
        }

        // A new source is created for each wait. TrySetResult makes a late event or cancellation
        // after completion a no-op.
        _connectionTaskCompletionSource = new();

        // On cancellation the wait ends with the current connection state rather than an
        // exception, so a connection made just before the deadline still counts.
        cancellationToken.Register(() =>
        {
            LogAndPopulate(LogLevel.Information, "Waiting for hearing aid to reconnect timed out.", new Dictionary<string, string>
            {
                [LogKeyDetails] = _hearingSystem.ToString(Side)
            });
            
            _connectionTaskCompletionSource?.TrySetResult(ConnectionStatus == ConnectionStatus.Connected);
        });

        return await _connectionTaskCompletionSource.Task;
    }

    private void InitOnConnectionStatusChanged()
    {
        try
        {
            // Waits up to 30 seconds for a running Init before checking the state.
            _initSemaphoreSlim.Wait(TimeSpan.FromMilliseconds(30000));
            
            // An active high-performance state is taken to mean the service is already started, so
            // no background Init is launched.
            if (_hearingSystem.GetHighPerformanceState(Side) == HighPerformanceState.Active)
            {
                LogAndPopulate(LogLevel.Information, "- HighPerformanceState - Active already.");
                return;
            }
        }
        finally
        {
            _initSemaphoreSlim.Release();
        }
        
        // Runs with no cancellation and is not awaited, so its result and errors never reach a
        // caller here.
        Init(CancellationToken.None).SafeFireAndForget();
    }
    
    private async Task<bool> Init(CancellationToken token)
    {
        StartResult? startResult = null;
        var acquired = false;

        try
        {
            LogAndPopulate(LogLevel.Information, "START");
            
            // WaitAsync can throw OperationCanceledException before acquired is set. The finally
            // block therefore releases the semaphore only when it was actually taken.
            await _initSemaphoreSlim.WaitAsync(token);
            acquired = true;
            
            try
            {
                // If high performance is already active, the service is stopped first so that
                // StartAsync begins from a stopped state.
                if (_hearingSystem.GetHighPerformanceState(Side) == HighPerformanceState.Active)
                {
                    LogAndPopulate(LogLevel.Information, "- HighPerformanceState - Active");

                    var stopResult = await TaltalinProgrammingService.StopAsync(Side, token);
                    LogAndPopulate(LogLevel.Information, $"- TaltalinProgrammingService.StopAsync - END, Result: {stopResult}");
                }

                LogAndPopulate(LogLevel.Information, "- TaltalinProgrammingService.StartAsync - START");
                startResult = await TaltalinProgrammingService.StartAsync(Side, token, true);
                LogAndPopulate(LogLevel.Information, $"- TaltalinProgrammingService.StartAsync - END, Result: {startResult?.OpenResult}");
            }
            catch (BluetoothException ex)
            {
                LogAndPopulate(LogLevel.Error, $"Something went wrong! Exception: {ex}", GetBleWrapperExceptionsDetails(ex));

                // The not-supported case ends Connect with BleHearingAidNotSupportedException. Any
                // other BluetoothException falls through and returns false, so Connect tries
                // again.
                if (ex is TaltalinProgrammingServiceNotSupportedException)
                {
                    throw new BleHearingAidNotSupportedException(_id);
                }
            }

            // True only when the service reported OpenResult.Success; startResult stays null if
            // StartAsync threw.
            return startResult is { OpenResult: OpenResult.Success };
        }
        catch (OperationCanceledException)
        {
            // Cancellation of either the semaphore wait or a service call makes Init return false.
            LogAndPopulate(LogLevel.Warning, "Init cancelled.");
            return false;
        }
        finally
        {
            if (acquired)
            {
                _initSemaphoreSlim.Release();
            }
        }
    }

    private void ThrowIfNotBonded()
    {
        // Only NotBonded fails the check; every other bond state passes.
        if (_hearingSystem.DeviceState().GetBondState(Side) == BondState.NotBonded)
        {
            LogAndPopulate(LogLevel.Error, "Not bonded: " + _hearingSystem.ToString(Side));
            throw new BleHearingAidNotPairedException(_id);
        }
    }

    private Dictionary<string, string> GetBleWrapperExceptionsDetails(Exception ex)
    {
        return new()
        {
            ["Type"] = ex.GetType().ToString(),
            ["Message"] = ex.Message,
            ["HI ID"] = _id
        };
    }

    /// <summary>
    /// Properties are serialized to one JSON string, and null stays null. The compiler fills in
    /// caller with the calling member's name.
    /// </summary>
    private void LogAndPopulate(LogLevel logLevel, string message, IDictionary<string, string>? properties = null, [CallerMemberName] string? caller = null)
    {
        string? propertiesJson = null;
        
        if (properties != null)
        {
            propertiesJson = JsonSerializer.Serialize(properties);
        }
        
        // This is a structured-logging template, so the argument order on the next line must match
        // the placeholders.
        var logString = "Caller: {Caller}; Message: {Message}; Side: {Side}; Properties: {Properties}";
        _logger?.Log(logLevel, logString, caller, message, Side, propertiesJson);
    }

    [ExcludeFromCodeCoverage]
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    
    [ExcludeFromCodeCoverage]
    protected virtual void Dispose(bool disposing)
    {
        // Repeated calls do nothing. Only the semaphore is released; any event subscription stays
        // until it is explicitly removed.
        if (_disposed)
        {
            return;
        }

        if (disposing)
        {
            _initSemaphoreSlim.Dispose();
        }

        _disposed = true;
    }
}
