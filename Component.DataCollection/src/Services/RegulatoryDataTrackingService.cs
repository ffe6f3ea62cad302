/*
 * Records regulatory tracking events one at a time and either sends them to the regulatory API or
 * keeps them in the local repository. Each call builds main event data from the current event
 * metadata and the caller's properties, then checks whether the fitting country allows anonymous
 * collection. While offline, the event is stored, up to a cap. While online, the current event is
 * posted together with every stored event. A successful post deletes all stored records, and a
 * failed post or a matching request exception stores only the current event.
 */
namespace Component.DataCollection.Services
{
    using Component.Consent.Abstraction.Services;
    using Component.Contracts;
    using Component.DataCollection.Contracts;
    using Component.DataCollection.Helpers;
    using Component.DataCollection.Models.DataAnalytics;
    using Microsoft.Extensions.Logging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Service for tracking regulatory data.
    /// </summary>
    internal class RegulatoryDataTrackingService : IRegulatoryDataTrackingService
    {
        private readonly IFittingCountryService _fittingCountryService;
        private readonly IEventMetaDataProvider _eventMetaDataProvider;
        private readonly IInternetConnectivityWatchdog _internetConnectivityWatchdog;
        private readonly IDataCollectionRepository _dataCollectionRepo;
        private readonly IRegulatoryDataApiUrl _regulatoryDataApiUrl;
        private readonly IDateTimeProvider _dateTimeProvider;
        private readonly ILogger<RegulatoryDataTrackingService> _logger;
        private readonly IRegulatoryDataApi _regulatoryDataRefitApi;
        /// <summary>
        /// Created with a count of one, so calls to TrackRegulatoryData run one after another. The
        /// read of stored records, the post and the delete of all records must not interleave with
        /// another call. Otherwise a record saved in between could be deleted without ever being
        /// sent.
        /// </summary>
        private readonly SemaphoreSlim _semaphore;
        /// <summary>
        /// The cap is checked only on the offline path. With 999 records stored, one more is saved,
        /// making 1000, and later offline events are dropped. The failure paths save without
        /// checking it.
        /// </summary>
        private const int MaxRecordsToStore = 1000;


        /// <summary>
        /// Initializes a new instance of the <see cref="RegulatoryDataTrackingService"/> class.
        /// </summary>
        /// <param name="eventMetaDataProvider">The provider for event meta data.</param>
        /// <param name="fittingCountryService">The service for fitting country information.</param>
        /// <param name="internetConnectivityWatchdog">The watchdog for internet connectivity.</param>
        /// <param name="dataCollectionRepo">The repository for data collection.</param>
        /// <param name="regulatoryDataApiUrl">The URL for the regulatory data API.</param>
        /// <param name="dateTimeProvider">The provider for date and time.</param>
        /// <param name="logger">The logger for logging.</param>
        /// <param name="regulatoryDataRefitApi">The Refit API for regulatory data.</param>
        public RegulatoryDataTrackingService(IEventMetaDataProvider eventMetaDataProvider,
                                             IFittingCountryService fittingCountryService,
                                             IInternetConnectivityWatchdog internetConnectivityWatchdog,
                                             IDataCollectionRepository dataCollectionRepo,
                                             IRegulatoryDataApiUrl regulatoryDataApiUrl,
                                             IDateTimeProvider dateTimeProvider,
                                             ILogger<RegulatoryDataTrackingService> logger,
                                             IRegulatoryDataApi regulatoryDataRefitApi)
        {
            _eventMetaDataProvider = eventMetaDataProvider;
            _fittingCountryService = fittingCountryService;
            _semaphore = new SemaphoreSlim(1, 1);
            _internetConnectivityWatchdog = internetConnectivityWatchdog;
            _dataCollectionRepo = dataCollectionRepo;
            _regulatoryDataApiUrl = regulatoryDataApiUrl;
            _dateTimeProvider = dateTimeProvider;
            _logger = logger;
            _regulatoryDataRefitApi = regulatoryDataRefitApi;
        }


        /// <summary>
        /// Tracks regulatory data asynchronously.
        /// </summary>
        /// <param name="eventName">The name of the event.</param>
        /// <param name="eventProperties">The properties associated with the event.</param>
        public async Task TrackRegulatoryData(string eventName, IDictionary<string, string> eventProperties)
        {
            // The semaphore is taken before either try, and every exit path below must release it
            // exactly once.
            await _semaphore.WaitAsync().ConfigureAwait(false);

            EventMetaData? eventMetaData;
            EventMainData eventMainData;
            RegulatoryDatabaseModel regulatoryDataDbModel;
            // This block releases the semaphore only on its early return or when it throws. On
            // normal completion the semaphore stays held and the finally of the second block
            // releases it.
            try
            {
                // This mutates and reuses the caller's dictionary.
                eventProperties = PrepareEventProperties(eventName, eventProperties);
                eventMetaData = await _eventMetaDataProvider.GetCurrentEventMetaDataAsync().ConfigureAwait(false);

                if (eventMetaData is null)
                {
                    _logger.LogWarning("EventMetaData is null for event: {EventName}. Skipping regulatory data tracking.", eventName);
                    // The early return here skips the second block's finally, so the semaphore is
                    // released by hand.
                    _semaphore.Release();
                    return;
                }

                // The database model is built before the consent and network checks, so every
                // fallback path below has a record to save.
                eventMainData = CreateEventMainData(eventMetaData, eventProperties);
                regulatoryDataDbModel = CreateRegulatoryDataDbModel(eventMainData);
            }
            catch
            {
                // Errors while preparing the data propagate to the caller after the release, and
                // nothing is saved.
                _semaphore.Release();
                throw;
            }

            try
            {

                // A false result may come from a caught request exception, in which case the event
                // was already saved. Otherwise a disallowed event is simply discarded.
                if (!await IsAnonymousDataCollectionAllowedAsync(regulatoryDataDbModel).ConfigureAwait(false))
                {
                    return;
                }

                // The stored records are read once and serve both the offline cap check and the
                // batch appended to the online post.
                var storedData = await _dataCollectionRepo.GetAllRegulatoryDataAsync();
                if (!await _internetConnectivityWatchdog.IsInternetConnected().ConfigureAwait(false))
                {
                    // A null result counts as an empty store.
                    if (storedData == null || storedData.Count < MaxRecordsToStore)
                    {
                        await SaveRegulatoryDataAsync(regulatoryDataDbModel).ConfigureAwait(false);
                    }
                    return;
                }

                // MainData starts with the current event, and the stored events follow in the
                // order the repository returned them.
                var regulatoryDataPayload = CreateRegulatoryDataPayload(eventMetaData, eventMainData);
                AddStoredDataToPayload(storedData, regulatoryDataPayload);

                // The delivery time is stamped just before serialization, so it can be later than
                // the EventDate of both the current event and the stored events.
                regulatoryDataPayload.MetaData.DeliveryTimestamp = _dateTimeProvider.UtcNow;
                var json = regulatoryDataPayload.Serialize();

                _logger.LogInformation("Tracking regulatory data for event: {EventName} {Payload}", eventName, json);

                var headers = CreateHeaders(eventMetaData);
                HttpResponseMessage? response = null;
                {
                    response = await _regulatoryDataRefitApi.PostRegulatoryDataAsync(new Uri(_regulatoryDataApiUrl.GetRegulatoryDataPathToApi), json, headers).ConfigureAwait(false);
                }
                // On success the stored records are deleted and the current event is never stored,
                // so each event is sent once. On failure only the current event is added, and the
                // stored records remain for the next attempt.
                await HandlePostResponseAsync(response, storedData, regulatoryDataDbModel).ConfigureAwait(false);
            }
            catch (Exception ex) when (ex.Message.Contains("Connection", StringComparison.InvariantCulture) ||
                                       ex.ToString().Contains("Request", StringComparison.InvariantCulture))
            {
                // The filter compares ordinally, so it is case-sensitive. It matches "Connection"
                // in the message or "Request" anywhere in the full exception text. Other
                // exceptions pass through to the caller after the finally releases the semaphore.
                _logger.LogError(ex, "Request error while tracking regulatory data for event: {EventName}. Exception: {ExceptionMessage}", eventName, ex.Message);
                // This save does not check MaxRecordsToStore.
                await SaveRegulatoryDataAsync(regulatoryDataDbModel).ConfigureAwait(false);
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// A null dictionary becomes a new one, and any existing event_type entry is overwritten
        /// with the event name.
        /// </summary>
        private static IDictionary<string, string> PrepareEventProperties(string eventName, IDictionary<string, string> eventProperties)
        {
            eventProperties ??= new Dictionary<string, string>();
            eventProperties["event_type"] = eventName;
            return eventProperties;
        }

        /// <summary>
        /// ClientID takes the metadata's ConsenteeId, and EventDate is the current UTC time, not
        /// the metadata's Timestamp.
        /// </summary>
        private EventMainData CreateEventMainData(EventMetaData eventMetaData, IDictionary<string, string> eventProperties)
        {
            return new EventMainData
            {
                ClientID = eventMetaData.ConsenteeId,
                EventDate = _dateTimeProvider.UtcNow,
                EventDataCollection = eventProperties
            };
        }

        /// <summary>
        /// The API path is kept with each record alongside the serialized main event data.
        /// </summary>
        private RegulatoryDatabaseModel CreateRegulatoryDataDbModel(EventMainData eventMainData)
        {
            var regulatoryDataDbModel = new RegulatoryDatabaseModel
            {
                ApiPath = _regulatoryDataApiUrl.GetRegulatoryDataPathToApi
            };
            RegulatoryDatabaseModelHelper.SetEventMainData(regulatoryDataDbModel, eventMainData);
            return regulatoryDataDbModel;
        }

        private static RegulatoryDataPayload CreateRegulatoryDataPayload(EventMetaData eventMetaData, EventMainData eventMainData)
        {
            return new RegulatoryDataPayload
            {
                MetaData = eventMetaData,
                MainData = [eventMainData]
            };
        }

        /// <summary>
        /// Null records and records with blank EventDataJson are skipped. Because a successful post
        /// deletes all records, skipped ones are removed without being sent.
        /// </summary>
        private static void AddStoredDataToPayload(ICollection<RegulatoryDatabaseModel> storedData, RegulatoryDataPayload payload)
        {
            if (storedData == null) return;

            foreach (var data in storedData.Where(data => data != null && !string.IsNullOrWhiteSpace(data.EventDataJson)))
            {
                var eventData = RegulatoryDatabaseModelHelper.GetEventMainData(data);
                payload.MainData.Add(eventData);
            }
        }

        /// <summary>
        /// The client name and version headers come from the metadata's SoftwareIdentification and
        /// SoftwareVersion.
        /// </summary>
        private static Dictionary<string, string> CreateHeaders(EventMetaData eventMetaData)
        {
            return new Dictionary<string, string>
            {
                { "Content-Type", "application/json" },
                { "client-name", eventMetaData.SoftwareIdentification },
                { "client-version", eventMetaData.SoftwareVersion }
            };
        }

        /// <summary>
        /// Any status outside the success range counts as failure.
        /// </summary>
        private async Task HandlePostResponseAsync(HttpResponseMessage response,
                                                   ICollection<RegulatoryDatabaseModel> storedData,
                                                   RegulatoryDatabaseModel regulatoryDataDbModel)
        {
            _logger.LogInformation("Response from regulatory data API: StatusCode:{StatusCode} Reason:{ReasonPhrase}",
                                   response.StatusCode, response.ReasonPhrase);

            if (response.IsSuccessStatusCode)
            {
                // Example: with three stored records and a successful post, all three are deleted.
                // With an empty store, no delete call is made.
                if (storedData != null && storedData.Count > 0)
                {
                    await _dataCollectionRepo.DeleteAllRegulatoryDataAsync().ConfigureAwait(false);
                }
            }
            else
            {
                await SaveRegulatoryDataAsync(regulatoryDataDbModel).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// This filter matches lowercase "request" in the message only and saves the record before
        /// returning false. Any other exception propagates out of TrackRegulatoryData.
        /// </summary>
        private async Task<bool> IsAnonymousDataCollectionAllowedAsync(RegulatoryDatabaseModel regulatoryDataDbModel)
        {
            try
            {
                var isoCountry = await _fittingCountryService.GetFittingCountry();
                return await _fittingCountryService.IsAnonymousDataCollectionAllowed(isoCountry);
            }
            catch (Exception ex) when (ex.Message.Contains("request", StringComparison.InvariantCulture))
            {
                _logger.LogError(ex, "Error checking if anonymous data collection is allowed for regulatory data");
                await SaveRegulatoryDataAsync(regulatoryDataDbModel).ConfigureAwait(false);
                return false;
            }
        }

        /// <summary>
        /// Every save path goes through this method, which adds one record per call.
        /// </summary>
        private async Task SaveRegulatoryDataAsync(RegulatoryDatabaseModel regulatoryDataDbModel)
        {
            await _dataCollectionRepo.SaveRegulatoryDataAsync(regulatoryDataDbModel);
        }
    }
}
