using Component.DigitalAssistant.Abstractions;
using Component.DigitalAssistant.Abstractions.Interfaces;
using Component.DigitalAssistant.Facade;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.DigitalAssistant.Services;

/// <summary>
/// Reads the digital assistant of the hearing aids each time they connect and records with the
/// facade whether it is active and has an id; the assistant is supported while that holds. Raises
/// <see cref="NotifyDigitalAssistantSupport"/> when the support changes.
/// </summary>
public class DigitalAssistantComponentStateHandler : IDigitalAssistantComponentStateHandler
{
    private readonly IBleHearingSystemProvider _hearingSystemProvider;
    private readonly IDigitalAssistantFacade _digitalAssistantFacade;
    private readonly ILogger<DigitalAssistantComponentStateHandler> _logger;

    /// <summary>
    /// Subscribes to the hearing aids' connection state.
    /// </summary>
    public DigitalAssistantComponentStateHandler(IBleHearingSystemProvider hearingSystemProvider,
        IConnectionStateProvider connectionStateProvider,
        IDigitalAssistantFacade digitalAssistantFacade,
        ILogger<DigitalAssistantComponentStateHandler> logger)
    {
        _hearingSystemProvider = hearingSystemProvider;
        _digitalAssistantFacade = digitalAssistantFacade;
        _logger = logger;
        connectionStateProvider.ConnectionStateChanged += OnConnectionStateChanged;
    }

    /// <inheritdoc />
    public event EventHandler<DigitalAssistantSupportedEventArgs> NotifyDigitalAssistantSupport;

    /// <inheritdoc />
    public Task<bool> IsDigitalAssistantSupported()
    {
        return _digitalAssistantFacade.IsReadyForDA();
    }

    private async void OnConnectionStateChanged(object sender, ConnectionStateEventArgs e)
    {
        if (e.ConnectionState != ConnectionState.Connected)
        {
            return;
        }

        try
        {
            await UpdateSupport();
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Reading the hearing aids' digital assistant failed");
        }
    }

    /// <summary>
    /// The assistant is active when it is available and enabled on every connected side; its id is
    /// the first connected side's.
    /// </summary>
    private async Task UpdateSupport()
    {
        var hearingSystem = _hearingSystemProvider.BleHearingSystem;
        var connectedSides = hearingSystem?.Sides
            .Where(side => hearingSystem.DeviceState().GetConnectionStatus(side) == ConnectionStatus.Connected)
            .ToList();
        if (connectedSides is null || connectedSides.Count == 0)
        {
            return;
        }

        var digitalAssistant = hearingSystem.DigitalAssistant();
        var isActive = true;
        foreach (var side in connectedSides)
        {
            isActive &= await digitalAssistant.IsAvailableAsync(side, CancellationToken.None)
                        && await digitalAssistant.IsEnabledAsync(side, CancellationToken.None);
        }

        var digitalAssistantId = await digitalAssistant.GetIdAsync(connectedSides[0], CancellationToken.None);

        var wasSupported = await IsDigitalAssistantSupported();
        await _digitalAssistantFacade.InitializeHiConnection(isActive, digitalAssistantId);
        var isSupported = await IsDigitalAssistantSupported();
        if (wasSupported != isSupported)
        {
            _logger.LogInformation($"Digital assistant supported: {isSupported}");
            NotifyDigitalAssistantSupport?.Invoke(this, new DigitalAssistantSupportedEventArgs());
        }
    }
}
