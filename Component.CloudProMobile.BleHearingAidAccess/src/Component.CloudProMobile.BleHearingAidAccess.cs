/*
 * Exposes the left and right hearing aids of the hearing system that the provider currently holds,
 * plus flags for how that system is configured. Initialize subscribes to the provider's change
 * event and builds the side wrappers. Each later change to a non-null system rebuilds them through
 * the same InitHearingAids path. Connection-status handlers are attached to the current system and
 * to each wrapper. Cleanup detaches them, stops the programming services and resets every flag and
 * side to empty. All logging goes through LogAndPopulate.
 */
using Component.CloudProMobile.BleHearingAidAccess.Contracts;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Exceptions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.CloudProMobile.BleHearingAidAccess;

public class BleHearingAidAccess : IBleHearingAidAccess
{
    private readonly ILogger<BleHearingAidAccess> _logger;
    private readonly IBleHearingSystemProvider _bleHearingSystemProvider;
    private readonly IAdapter _bleAdapter;
    private readonly ILogger<BleHearingAid> _bleHearingAidLogger;

    public BleHearingAidAccess(
        ILogger<BleHearingAidAccess> logger,
        ILogger<BleHearingAid> bleHearingAidLogger,
        IBleHearingSystemProvider bleHearingSystemProvider,
        IAdapter bleAdapter)
    {
        _logger = logger;
        _bleHearingAidLogger = bleHearingAidLogger;
        _bleHearingSystemProvider = bleHearingSystemProvider;
        _bleAdapter = bleAdapter;
    }

    public IBleHearingAid? Left { get; private set; }

    public IBleHearingAid? Right { get; private set; }

    public bool IsMonauralLeft { get; private set; }

    public bool IsMonauralRight { get; private set; }

    public bool IsBinaural { get; private set; }

    /// <summary>
    /// Read straight from the adapter on each access; nothing is cached here.
    /// </summary>
    public bool IsBluetoothAvailable => _bleAdapter.BluetoothAvailable;

    [ExcludeFromCodeCoverage]
    public async Task<bool> IsBluetoothOn()
    {
        // Only Bluetooth and cancellation failures are logged and turned into false; any other
        // exception from the adapter reaches the caller.
        try
        {
            return await _bleAdapter.IsBluetoothTurnedOnAsync(CancellationToken.None);
        }

        catch (BluetoothException e)
        {
            LogAndPopulate(LogLevel.Error, $"Something went wrong! Exception: {e}");
            return false;
        }

        catch (OperationCanceledException e)
        {
            LogAndPopulate(LogLevel.Error, $"Something went wrong! Exception: {e}");
            return false;
        }
    }

    public void Cleanup()
    {
        // Handlers are detached first, while Left, Right and the provider's system are still set,
        // because the unsubscribe helpers look these up to know what to detach from.
        UnsubscribeFromConnectionStatusChanged();
        UnsubscribeFromBleHearingSystemProviderEvents();

        // The null-conditional calls let Cleanup run when a side was never created, or when
        // Cleanup is called twice.
        Left?.StopProgrammingService();
        Right?.StopProgrammingService();

        IsMonauralLeft = false;
        IsMonauralRight = false;
        IsBinaural = false;

        Right = null;
        Left = null;

        LogAndPopulate(LogLevel.Information,"Cleanup called");
    }

    public void Initialize()
    {
        LogAndPopulate(LogLevel.Information, "START");

        // Removing the handler before adding it keeps a single subscription when Initialize is
        // called more than once; removing a handler that was never added has no effect.
        UnsubscribeFromBleHearingSystemProviderEvents();
        SubscribeToBleHearingSystemProviderEvents();

        InitHearingAids();
    }

    private void InitHearingAids()
    {
        var selectedHearingSystem = _bleHearingSystemProvider.BleHearingSystem;

        // Both early returns leave Left, Right and the flags as they were, including any aids
        // built for an earlier system.
        if (selectedHearingSystem is null)
        {
            LogAndPopulate(LogLevel.Information, "No selected hearing system found");
            return;
        }

        if (selectedHearingSystem.TaltalinProgrammingService() is null)
        {
            LogAndPopulate(LogLevel.Information, "No programming service manager found");
            return;
        }

        var hasLeftSide = selectedHearingSystem.HasSide(Side.Left);
        var hasRightSide = selectedHearingSystem.HasSide(Side.Right);

        if (hasLeftSide)
        {
            // A side missing from the selected system is cleared, so no aid from an old system
            // remains.
            Left = new BleHearingAid(selectedHearingSystem, Side.Left, _bleHearingAidLogger);

            LogAndPopulate(LogLevel.Information, "Left hearing aid found");
        }
        else
        {
            Left = null;
        }

        if (hasRightSide)
        {
            Right = new BleHearingAid(selectedHearingSystem, Side.Right, _bleHearingAidLogger);

            LogAndPopulate(LogLevel.Information, "Right hearing aid found");
        }
        else
        {
            Right = null;
        }

        // Unsubscribing before subscribing, as in Initialize, stops repeated rebuilds for the same
        // system from stacking OnConnectionStatusChanged on its device state.
        UnsubscribeFromConnectionStatusChanged();
        SubscribeToConnectionStatusChanged();

        var discoveryInformation = selectedHearingSystem.DiscoveryInformation();
        // A side counts as monaural only if it exists and discovery reports it configured that
        // way. For a left-only system configured monaural, this gives IsMonauralLeft true,
        // IsMonauralRight false and IsBinaural false.
        IsMonauralLeft = hasLeftSide && discoveryInformation.IsConfiguredMonaural(Side.Left);
        IsMonauralRight = hasRightSide && discoveryInformation.IsConfiguredMonaural(Side.Right);

        // Binaural needs both sides present and discovery reporting binaural configuration for
        // each side; if only one side reports binaural, this stays false.
        IsBinaural = hasLeftSide && hasRightSide 
            && discoveryInformation.IsConfiguredBinaural(Side.Right) 
            && discoveryInformation.IsConfiguredBinaural(Side.Left);

        LogAndPopulate(
            LogLevel.Information, 
            "END", 
            new Dictionary<string, string>
            {
                [nameof(IsBinaural)] = IsBinaural.ToString(CultureInfo.InvariantCulture),
                [nameof(IsMonauralLeft)] = IsMonauralLeft.ToString(CultureInfo.InvariantCulture),
                [nameof(IsMonauralRight)] = IsMonauralRight.ToString(CultureInfo.InvariantCulture)
            });
    }

    private void SubscribeToConnectionStatusChanged()
    {
        var bleHearingSystem = _bleHearingSystemProvider.BleHearingSystem;

        if (bleHearingSystem is not null)
        {
            bleHearingSystem.DeviceState().ConnectionStatusChanged += OnConnectionStatusChanged;
        }

        Left?.SubscribeToConnectionStateChanged();
        Right?.SubscribeToConnectionStateChanged();
    }

    private void UnsubscribeFromConnectionStatusChanged()
    {
        var bleHearingSystem = _bleHearingSystemProvider.BleHearingSystem;

        if (bleHearingSystem is not null)
        {
            bleHearingSystem.DeviceState().ConnectionStatusChanged -= OnConnectionStatusChanged;
        }

        Left?.UnsubscribeFromConnectionStateChanged();
        Right?.UnsubscribeFromConnectionStateChanged();
    }

    private void SubscribeToBleHearingSystemProviderEvents()
    {
        _bleHearingSystemProvider.BleHearingSystemChanged += OnBleHearingSystemChanged;

        LogAndPopulate(LogLevel.Information, "Called");
    }

    private void UnsubscribeFromBleHearingSystemProviderEvents()
    {
        _bleHearingSystemProvider.BleHearingSystemChanged -= OnBleHearingSystemChanged;

        LogAndPopulate(LogLevel.Information, "Called");
    }

    private void OnBleHearingSystemChanged(object? sender, BleHearingSystemChangedEventArgs e)
    {
        // A change to no system is ignored, so the previous aids and flags stay in place until
        // Cleanup.
        if (e.NewHearingSystem is null)
        {
            return;
        }

        LogAndPopulate(LogLevel.Information, "Called", new Dictionary<string, string>
        {
            [nameof(BleHearingSystemChangedEventArgs.OldHearingSystem)] = e.OldHearingSystem is null ? "null" : e.OldHearingSystem.ToString()!,
            [nameof(BleHearingSystemChangedEventArgs.NewHearingSystem)] = e.NewHearingSystem is null ? "null" : e.NewHearingSystem.ToString()!
        });

        InitHearingAids();
    }

    private void OnConnectionStatusChanged(object? sender, ConnectionStatusChangedArgs e)
    {
        LogAndPopulate(LogLevel.Information, $"ConnectionStatus of selected hearing system changed: {e.ConnectionStatus}");
    }

    /// <summary>
    /// CallerMemberName fills caller with the name of the calling member, which tells the identical
    /// "Called" messages apart. Properties are written as one JSON string, or null when none are
    /// given.
    /// </summary>
    private void LogAndPopulate(LogLevel logLevel, string message, IDictionary<string, string>? properties = null, [CallerMemberName] string caller = null!)
    {
        string? serializedProperties = null;

        if (properties is not null)
        {
            serializedProperties = JsonSerializer.Serialize(properties);
        }

        _logger.Log(logLevel,"Caller: {Caller}; Message: {Message}; Properties: {Properties}", caller, message, serializedProperties);
    }
}
