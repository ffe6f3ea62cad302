namespace Component.DataCollection.Services;

using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Models;
using Component.DataCollection.Models;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;

/// <summary>
/// Stores tracked feature events for the deferred sender and sends them in intervals.
/// </summary>
public class DataTrackingService : IDataTrackingService, IFeatureTrackingService
{
    private readonly IConsentService _consentService;
    private readonly IStorageService _storageService;
    private readonly IDeferredDataSender _deferredDataSender;
    private readonly IConfigurationService _configurationService;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly ILogger<DataTrackingService> _logger;

    public DataTrackingService(IConsentService consentService, IStorageService storageService,
        IDeferredDataSender deferredDataSender, IConfigurationService configurationService,
        IDateTimeProvider dateTimeProvider, ILogger<DataTrackingService> logger)
    {
        _consentService = consentService;
        _storageService = storageService;
        _deferredDataSender = deferredDataSender;
        _configurationService = configurationService;
        _dateTimeProvider = dateTimeProvider;
        _logger = logger;
    }

    /// <summary>
    /// Stores the event under the backend URL when the context's feature allows data collection.
    /// </summary>
    public async Task TrackEvent(DataTrackingContext dataTrackingContext, DataTrackingEvent dataTrackingEvent)
    {
        var featureKey = GetFeatureKey(dataTrackingContext);
        if (featureKey == null || !await _consentService.IsDataCollectionAllowed(featureKey))
        {
            _logger.LogDebug("Event {EventType} not tracked for {Context}", dataTrackingEvent.EventType, dataTrackingContext);
            return;
        }

        var address = await _configurationService.GetConfiguration(DataCollectionConfigurationKeys.BackendUrl);
        await _storageService.WriteAsync(new StorageData(address, new DataTrackingPayload(dataTrackingEvent)));
    }

    /// <summary>
    /// Sends the stored events once the interval threshold (days) since the last sync has passed,
    /// or at once when forced.
    /// </summary>
    public async Task SendDataToRemote(bool forceSend)
    {
        if (!forceSend)
        {
            var lastSyncDate = await _configurationService.GetConfiguration(DataCollectionConfigurationKeys.LastSyncDate);
            var intervalThreshold = await _configurationService.GetConfiguration(DataCollectionConfigurationKeys.IntervalThreshold);
            if ((_dateTimeProvider.UtcNow - lastSyncDate).TotalDays < intervalThreshold)
            {
                return;
            }
        }

        // With nothing stored there is nothing to send, and the sync counts as done.
        if (!(await _storageService.GetAllAsync()).Any() || await _deferredDataSender.SendDeferredDataAsync())
        {
            await _configurationService.SetConfiguration(DataCollectionConfigurationKeys.LastSyncDate, _dateTimeProvider.UtcNow);
        }
    }

    private static string GetFeatureKey(DataTrackingContext dataTrackingContext) => dataTrackingContext switch
    {
        DataTrackingContext.Telecare => "Telecare",
        DataTrackingContext.DigitalAssistant => "DigitalAssistant",
        DataTrackingContext.None => null,
        _ => "General"
    };
}
