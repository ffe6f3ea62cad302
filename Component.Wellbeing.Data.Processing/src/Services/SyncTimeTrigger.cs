using Component.Contracts;
using Microsoft.Extensions.Logging;

namespace Component.Wellbeing.Data.Processing.Services;

/// <summary>
/// When new packages are stored, records how many days passed since the sync before, as the sync
/// reminder reads it.
/// </summary>
public class SyncTimeTrigger
{
    private readonly IConfigurationService _configurationService;
    private readonly ISyncTimeSpanCalculator _syncTimeSpanCalculator;
    private readonly ILogger<SyncTimeTrigger> _logger;

    public SyncTimeTrigger(IFitbitPackageRepository fitbitPackageRepository,
        IConfigurationService configurationService,
        ISyncTimeSpanCalculator syncTimeSpanCalculator,
        ILogger<SyncTimeTrigger> logger)
    {
        _configurationService = configurationService;
        _syncTimeSpanCalculator = syncTimeSpanCalculator;
        _logger = logger;
        fitbitPackageRepository.NewFitbitPackageReceived += OnNewFitbitPackageReceived;
    }

    /// <summary>
    /// The packages are stored before the readout's own time, so the stored time is still the
    /// previous sync.
    /// </summary>
    private async void OnNewFitbitPackageReceived(object sender, EventArgs e)
    {
        try
        {
            var previousSync = await _configurationService.GetConfiguration(Contracts.ConfigurationKeys.LatestFitPackageReceived);
            await _configurationService.SetConfiguration(Contracts.ConfigurationKeys.ElapsedDaysSincePreviousSync,
                _syncTimeSpanCalculator.GetElapsedDaysSincePreviousSync(previousSync));
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Sync time update failed");
        }
    }
}
