/*
 * Drives the scan page: discovery updates arrive through a callback and are mirrored on the UI
 * thread into DiscoveredHearingAids, which the view binds to, and choosing an entry selects that
 * hearing system, publishes it through the shared provider, persists it and navigates to the
 * configured page. StartScanCommand toggles scanning on and off, and a selection in progress
 * blocks new scans through _isSelecting. One cancellation token source ties the running scan to
 * both the stop toggle and selection.
 */
using Microsoft.Extensions.Logging;
using System.Collections.ObjectModel;
using AsyncAwaitBestPractices;
using Component.Command;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.Models;
using Component.HearingAidConnection.Models;
using Component.HearingAidConnection.Services;
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HearingAidConnection.ViewModels;

public class ScanPageViewModel : BaseViewModel, IDisposable
{
  private readonly IAppPermissions _appPermissions;
  private readonly IDiscovery _bleDiscovery;
  private readonly IInternalHearingSystemProvider _hearingSystemProvider;
  private readonly IConfigurationService _configurationService;
  private readonly IBleHearingSystemPersistenceService _hearingSystemPersistenceService;
  private readonly ILogger<ScanPageViewModel> _logger;
  private readonly INavigationService _navigationService;
  private readonly IUiThreadService _uiThreadService;
  private bool _isScanning;
  private bool _isSelecting;

  private CancellationTokenSource? _scanCancellationTokenSource;
  
  public ScanPageViewModel(IDiscovery bleDiscovery,
    INavigationService navigationService,
    IInternalHearingSystemProvider hearingSystemProvider,
    IBleHearingSystemPersistenceService hearingSystemPersistenceService,
    IAppPermissions appPermissions,
    IUiThreadService uiThreadService,
    ILogger<ScanPageViewModel> logger,
    IConfigurationService configurationService)
  {
    _bleDiscovery = bleDiscovery;
    _navigationService = navigationService;
    _hearingSystemProvider = hearingSystemProvider;
    _hearingSystemPersistenceService = hearingSystemPersistenceService;
    _appPermissions = appPermissions;
    _uiThreadService = uiThreadService;
    _logger = logger;
    _configurationService = configurationService;

    // Fake systems set through Startup are added here only, once per instance.
    InitDiscoveredHearingAidsList();

  	StartScanCommand = new AsyncCommand(_ => StartHearingAidDiscovery());
    SelectCommand = new AsyncCommand<DiscoveryResult>(SelectHearingSystem, CanConnect);
  }

  public string ButtonText => IsScanning ? "Stop scan" : "Start scan";

  public ObservableCollection<DiscoveryResult> DiscoveredHearingAids { get; set; }


  public bool IsScanning
  {
    get => _isScanning;
    set
    {
      // ButtonText is computed from IsScanning, so its change is raised only when IsScanning
      // really changed.
      if (SetProperty(ref _isScanning, value)) OnPropertyChanged(nameof(ButtonText));
    }
  }

  public IAsyncCommand<DiscoveryResult> SelectCommand { get; set; }

  public IAsyncCommand StartScanCommand { get; set; }

  public override Task OnNavigatedTo(INavigationParameters parameters)
  {
    StartHearingAidDiscovery().SafeFireAndForget();
    return Task.CompletedTask;
  }

  private bool CanConnect(DiscoveryResult discoveryResult)
  {
    // A null result yields false, so the select command stays disabled for it.
    return discoveryResult?.IsComplete == true;
  }

  private void InitDiscoveredHearingAidsList()
  {
    DiscoveredHearingAids = new ObservableCollection<DiscoveryResult>();
    if (FakeHearingSystems.FakeBleHearingSystems == null) return;
    foreach (IDiscoveryResult fakeHearingSystem in FakeHearingSystems.FakeBleHearingSystems)
      DiscoveredHearingAids.Add(new DiscoveryResult(fakeHearingSystem, true));
  }

  /// <summary>
  /// Runs for each discovery update as an async void callback, so exceptions are caught here
  /// because no caller can observe them.
  /// </summary>
  private async void OnDiscoveryResultChanged(IDiscoveryResult discoveryResult)
  {
    _logger.LogDebug("#############Desc:{Description} Id:{Id}", discoveryResult.GetDescription(),
      discoveryResult.Id);
    try
    {
      await _uiThreadService.ExecuteOnUiThread(() =>
      {
        // An update replaces any entry with the same Id by removing and re-adding it, which moves
        // it to the end; an empty result only removes the old entry.
        DiscoveryResult? oldEntry = DiscoveredHearingAids.FirstOrDefault(result => result.Id == discoveryResult.Id);
        if (oldEntry != null)
        {
          DiscoveredHearingAids.Remove(oldEntry);
        }
        if (!discoveryResult.IsEmpty)
        {
          DiscoveredHearingAids.Add(new DiscoveryResult(discoveryResult));
        }
      });
    }
    catch (Exception e)
    {
      _logger.LogError(e, "Exception occurred when adding the DiscoverResult.");
    }
  }

	private async Task SelectHearingSystem(DiscoveryResult discoveryResult)
  {
    IHearingSystem? hearingSystem = discoveryResult.HearingSystem;

    try
    {
      // While set, StartHearingAidDiscovery ignores start requests, so the scan cannot restart
      // mid-selection; the finally block clears it even on failure.
      _isSelecting = true;
      _scanCancellationTokenSource?.Cancel();
      await Task.Delay(1000);
      
      var success = await hearingSystem.SelectAsync();
      _logger.LogDebug("Selection success: {Success}.", success);
      if (success)
      {
        _scanCancellationTokenSource?.Cancel();
        _hearingSystemProvider.BleHearingSystem = hearingSystem;

        // Persisted through the same persistence service whose stored ids the reconnect page later
        // reads.
        await _hearingSystemPersistenceService.StoreHearingSystem(hearingSystem);
        string? pagePathToNavigate = await _configurationService.GetConfiguration<string>(ConfigurationKeys.PagePathToNavigateAfterHearingAidConnection);

        if (!string.IsNullOrEmpty(pagePathToNavigate))
        {
          _scanCancellationTokenSource?.Cancel();
          await _navigationService.SetRootView(pagePathToNavigate);
        }
      }
    }
    catch (Exception e)
    {
      _logger.LogError(e, "Exception occurred while selecting the hearing system.");
    }
    finally
    {
      _isSelecting = false;
    }
  }

  private async Task StartHearingAidDiscovery()
  {
    try
    {
      await _appPermissions.EnsureBluetoothPermissionAsync();
      if (_isSelecting)
      {
        _logger.LogInformation("Hearing aid selection is currently ongoing. Ignoring the hearing aid discovery.");
        return;
      }
      // A second call while scanning acts as the stop half of the toggle: tap one starts the scan,
      // tap two cancels it here and clears IsScanning, and tap one's await then ends with
      // TaskCanceledException below.
      if (IsScanning)
      {
        _logger.LogInformation("Hearing aid discovery is already ongoing. Aborting hearing aid discovery.");
        _scanCancellationTokenSource?.Cancel();
        
        IsScanning = false;
        return;
      }
      
      // Returns if _bleDiscovery IsDiscovering
      if (_bleDiscovery.IsDiscovering) return;
      // IsScanning is raised before awaiting discovery, so a repeated start request during the
      // scan reaches the stop branch above.
      IsScanning = true;
      // Cancels any token source still held from an earlier scan before replacing it, so only the
      // newest scan answers to stop and selection.
      _scanCancellationTokenSource?.Cancel();
      _scanCancellationTokenSource = new CancellationTokenSource();
      try
      {
        await _bleDiscovery.DiscoverHearingSystemsAsync(OnDiscoveryResultChanged,
          _scanCancellationTokenSource.Token);
      }
      catch (TaskCanceledException) { _logger.LogDebug("Cancelled hearing aid discovery."); }

      // Reached whether discovery ended on its own or was cancelled.
      IsScanning = false;
    }
    catch (Exception e)
    {
      _logger.LogError(e, "Exception occurred in StartHearingAidDiscovery.");
    }
  }

  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// With disposing true the current scan token source is disposed; with false nothing happens.
  /// </summary>
  protected virtual void Dispose(bool disposing)
  {
    if (disposing)
    {
      _scanCancellationTokenSource?.Dispose();
    }
  }
}
