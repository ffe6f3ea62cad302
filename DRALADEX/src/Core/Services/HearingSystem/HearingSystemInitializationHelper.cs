using Component.AudioVideoCall.Services.Utilities;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.TaskExtension;

namespace DRALADEX.Core.Services.HearingSystem;

/// <summary>
/// Around a call: connects the stored Bluetooth hearing aids when none are selected yet, and
/// stops that when asked.
/// </summary>
public class HearingSystemInitializationHelper : IHearingSystemInitializationHelper
{
    private readonly IHearingSystemProvider _hearingSystemProvider;
    private readonly IHearingSystemPersistenceService _hearingSystemPersistenceService;
    private readonly IDiscovery _discovery;
    private readonly ILogger<HearingSystemInitializationHelper> _logger;
    private CancellationTokenSource _initializationCancellationTokenSource;

    /// <summary>
    /// Uses the stored hearing aids, the Bluetooth discovery and the hearing system provider.
    /// </summary>
    public HearingSystemInitializationHelper(IHearingSystemProvider hearingSystemProvider,
        IHearingSystemPersistenceService hearingSystemPersistenceService, IDiscovery discovery,
        ILogger<HearingSystemInitializationHelper> logger)
    {
        _hearingSystemProvider = hearingSystemProvider;
        _hearingSystemPersistenceService = hearingSystemPersistenceService;
        _discovery = discovery;
        _logger = logger;
    }

    /// <summary>
    /// Starts connecting the stored Bluetooth hearing aids, unless hearing aids are selected.
    /// </summary>
    public void InitializeHearingSystem()
    {
        if (_hearingSystemProvider.BleHearingSystem is not null)
        {
            return;
        }

        StopHearingSystemInitialization();
        _initializationCancellationTokenSource = new CancellationTokenSource();
        SelectStoredHearingSystemAsync(_initializationCancellationTokenSource.Token).AsFireAndForget();
    }

    /// <summary>
    /// Stops a running connect.
    /// </summary>
    public void StopHearingSystemInitialization()
    {
        _initializationCancellationTokenSource?.Cancel();
        _initializationCancellationTokenSource = null;
    }

    private async Task SelectStoredHearingSystemAsync(CancellationToken cancellationToken)
    {
        try
        {
            var storedIds = await _hearingSystemPersistenceService.GetStoredBluetoothIds();
            if (storedIds.Count == 0)
            {
                return;
            }

            var hearingSystem = await _discovery.GetBondedHearingSystemsAsync(storedIds, cancellationToken);
            if (hearingSystem is not null)
            {
                await _hearingSystemProvider.SelectAsync(hearingSystem, cancellationToken);
            }
        }
        catch (OperationCanceledException)
        {
            _logger.LogInformation("Hearing system initialization stopped");
        }
    }
}
