/*
 * Reconnects to a previously stored hearing system when its page is shown: it checks that every
 * stored device is still available, asks discovery for the matching bonded system, selects it,
 * publishes it through the shared provider and navigates to the configured page. If a stored
 * device is gone, or the delete command runs, the stored system is deleted and the scan page
 * becomes the root. The work runs in the background while IsScanning tracks it for the view.
 */
using Microsoft.Extensions.Logging;
using System.Diagnostics;
using AsyncAwaitBestPractices;
using Component.Command;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.Models;
using Component.HearingAidConnection.Services;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidConnection.ViewModels;

public sealed class ReconnectPageViewModel : BaseViewModel, IDisposable
{
  private readonly IInternalHearingSystemProvider _hearingSystemProvider;
  private readonly IConfigurationService _configurationService;
  private readonly IDiscovery _discovery;
  private readonly IBleHearingSystemPersistenceService _hearingSystemPersistence;
  private readonly ILogger<ReconnectPageViewModel> _logger;
  private readonly INavigationService _navigationService;
  private readonly Stopwatch _stopwatch;
  private bool _isScanning;
  private CancellationTokenSource? _reconnectCancellationTokenSource;
  private string _statusText;

  public ReconnectPageViewModel(IBleHearingSystemPersistenceService hearingSystemPersistence,
    IDiscovery discovery,
    IInternalHearingSystemProvider hearingSystemProvider,
    INavigationService navigationService,
    IConfigurationService configurationService,
    ILogger<ReconnectPageViewModel> logger)
  {
    _hearingSystemPersistence = hearingSystemPersistence;
    _discovery = discovery;
    _hearingSystemProvider = hearingSystemProvider;
    _navigationService = navigationService;
    _configurationService = configurationService;
    _logger = logger;
    DeleteHisCommand = new AsyncCommand(_ => DeleteStoredHis());
    _stopwatch = new Stopwatch();
  }

  public IAsyncCommand DeleteHisCommand { get; }

  public bool IsScanning
  {
    get => _isScanning;
    set => SetProperty(ref _isScanning, value);
  }

  /// <summary>
  /// Starts the reconnect without awaiting it, so navigation completes at once while the reconnect
  /// continues in the background.
  /// </summary>
  public override Task OnNavigatedTo(INavigationParameters parameters)
  {
    try
    {
      _stopwatch.Start();
      StatusText = "Connecting Hearing System";
      ReconnectToHis().SafeFireAndForget();
    }
    catch (Exception e)
    {
      _logger.LogError(e.ToString());
    }

    return Task.CompletedTask;
  }

  /// <summary>
  /// Cancels any running reconnect first so its pending availability or bonding waits stop, then
  /// removes the stored system and makes the scan page the root; errors are logged, not rethrown.
  /// </summary>
  private async Task DeleteStoredHis()
  {
    try
    {
      _reconnectCancellationTokenSource?.Cancel();
      await _hearingSystemPersistence.DeleteHearingSystem();
      await _navigationService
        .SetRootView(PageKeys.ScanPage);
    }
    catch (Exception e)
    {
      _logger.LogError(e.ToString());
    }
  }

  private async Task ReconnectToHis()
  {
    // Returns without touching IsScanning when discovery is already running.
    if (_discovery.IsDiscovering) return;

    // A fresh token source per attempt; DeleteStoredHis and Dispose act on whichever one is
    // current.
    _reconnectCancellationTokenSource = new CancellationTokenSource();
    IsScanning = true;
    try
    {
      Dictionary<Side, Guid> ids = await _hearingSystemPersistence.GetStoredIds();

      // Stops at the first unavailable id; with no stored ids the loop is skipped and the bonded
      // lookup gets an empty dictionary.
      foreach (KeyValuePair<Side, Guid> id in ids)
      {
        if (!await _discovery.IsAvailableAsync(id.Value, _reconnectCancellationTokenSource.Token))
        {
          _logger.LogInformation("At least one devices was removed from the bonded devices - navigate to main page.");
          // This cancels the token of this very attempt, which is harmless because the method
          // returns straight after.
          await DeleteStoredHis();
          return;
        }
      }

      // Null means no bonded system matched. Scanning ends and nothing is navigated.
      IHearingSystem? hearingSystem =
        await _discovery.GetBondedHearingSystemsAsync(ids, _reconnectCancellationTokenSource.Token);

      if (hearingSystem is null)
      {
        IsScanning = false;
        return;
      }

      bool success = await hearingSystem.SelectAsync();

      if (success)
      {
        // The shared provider receives the system only after a successful selection; if
        // SelectAsync returns false nothing is published and the page stays.
        _hearingSystemProvider.BleHearingSystem = hearingSystem;
        string? pagePathToNavigate = await _configurationService.GetConfiguration<string>(
          ConfigurationKeys.PagePathToNavigateAfterHearingAidConnection);

        if (!string.IsNullOrEmpty(pagePathToNavigate))
        {
          await _navigationService.SetRootView(pagePathToNavigate);
        }

        _logger.LogInformation("Hearing System is selected.");
      }
    }
    catch (OperationCanceledException)
    {
      // Cancellation, such as from DeleteStoredHis, ends quietly; the finally block still clears
      // IsScanning.
      return;
    }
    catch (Exception e)
    {
      _logger.LogError(e.ToString());
    }
    finally
    {
      IsScanning = false;
    }
  }

  public void Dispose() => _reconnectCancellationTokenSource?.Dispose();

  public string StatusText
  {
    get => _statusText;
    set => SetProperty(ref _statusText, value);
  }
}
