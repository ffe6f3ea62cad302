/*
 * Deletes stored FitbitPackage data older than one year whenever the purge trigger raises
 * PurgeOldData, once Initialize has subscribed the handler.
 */
using Component.Contracts;
using Microsoft.Extensions.Logging;

namespace Component.Wellbeing.Data.Processing.Services;

public class DataLifetimeService : IDataLifetimeService
{
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IPurgeStaleDataTrigger _purgeStaleDataTrigger;
    private readonly IFitbitPackageRepository _fitbitPackageRepository;
    private readonly ILogger<DataLifetimeService> _logger;

    public DataLifetimeService(IDateTimeProvider dateTimeProvider,
        IFitbitPackageRepository fitbitPackageRepository,
        IPurgeStaleDataTrigger purgeStaleDataTrigger,
        ILogger<DataLifetimeService> logger)
    {
        _dateTimeProvider = dateTimeProvider;
        _fitbitPackageRepository = fitbitPackageRepository;
        _purgeStaleDataTrigger = purgeStaleDataTrigger;
        _logger = logger;
    }

    public void Initialize()
    {
        // Each call adds another subscription, so calling it twice runs the purge twice per event.
        _purgeStaleDataTrigger.PurgeOldData += OnPurgeOldDataTriggered;
    }

    /// <summary>
    /// Being async void, failures cannot reach the event raiser, so the catch logs them instead of
    /// letting them escape.
    /// </summary>
    internal async void OnPurgeOldDataTriggered(object? sender, EventArgs e)
    {
        try
        {
            // The cutoff follows the injected provider's Now.
            var cutoffDate = _dateTimeProvider.Now.AddYears(-1);
            await _fitbitPackageRepository.PurgeDataBefore(cutoffDate);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Data purge aborted");
        }
    }
}
