/*
 * Filters and enriches crash events before Sentry uploads them, reached from the Sentry callback
 * through a lazily resolved shared instance. BeforeSend drops events raised through a logger, and
 * events whose fitting country disallows anonymous data collection. It then attaches the
 * hearing-aid context and search tags, and strips storage and memory details from the device
 * context. A failure while enriching still sends the event; a failure while stripping drops it.
 */
using Component.Consent.Abstraction.Models;
using Component.Consent.Abstraction.Services;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using DRALADEX.Core.Services.Extensions;
using Sentry.Protocol;
using Device = Sentry.Protocol.Device;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.CrashReporting;

public class SentryCrashReportService
{
    public static SentryCrashReportService Instance
    {
        get
        {
            // Resolved from the service locator on first access and kept in the static field; if
            // resolution yields null, the next access tries again.
            _instance ??= BasicLocator.CurrentBasic.Resolve<SentryCrashReportService>();
            return _instance;
        }
    }

    private readonly IHearingAidContextProvider _hearingAidContextProvider;
    private readonly ILogger<SentryCrashReportService> _logger;
    private readonly IFoundationConfigurationManager _foundationConfigurationManager;
    private readonly IFittingCountryService _fittingCountryService;
    /// <summary>
    /// Stays null until a fitting country is found, so while there is none, each event repeats the
    /// check.
    /// </summary>
    private bool? _canSendCrashLogToRemote;

    private static SentryCrashReportService _instance;

    public SentryCrashReportService(IHearingAidContextProvider hearingAidContextProvider,
        ILogger<SentryCrashReportService> logger,
        IFoundationConfigurationManager foundationConfigurationManager,
        IFittingCountryService fittingCountryService)
    {
        _hearingAidContextProvider = hearingAidContextProvider;
        _logger = logger;
        _foundationConfigurationManager = foundationConfigurationManager;
        _fittingCountryService = fittingCountryService;
    }

    public SentryEvent BeforeSend(SentryEvent @event)
    {
        // Returning null from this callback drops the event in Sentry.
        if (!string.IsNullOrEmpty(@event.Logger)) //we want to send only unhandled logs by NOT sending logs
        {
            _logger.LogInformation("Sentry picked up an error log we should not send");
            return null;
        }
        
        // Blocks the Sentry callback until the consent check finishes; once an answer is cached,
        // this returns immediately.
        if (!CanSendCrashLogToRemote().GetAwaiter().GetResult())
        {
            _logger.LogInformation("Cannot send crash log as its forbidden in the privacy configuration");
            return null;
        }
        try
        {
            var hearingAidContext = _hearingAidContextProvider.HearingAidContext;
            // The pairing can have changed since the hearing system connected.
            hearingAidContext.PairingType = _foundationConfigurationManager.PairingType;
            hearingAidContext.ConnectedToTelecare = hearingAidContext.PairingType.IsTelecarePairing();
            // Attaches the provider's own context object, so the pairing update above also changes
            // what the provider holds.
            @event.Contexts[HearingAidContext.Type] = hearingAidContext;
            //Sets specific tag to be able to search on them in sentry or list them in the web interface
            @event.SetTag("HA Platform", hearingAidContext.PlatformString);
            @event.SetTag("Brand", _foundationConfigurationManager.AppBrand.ToString());
            @event.SetTag("Pairing Type", _foundationConfigurationManager.PairingType.ToDataCollectionString());
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Unable to add context to the sentry crash event");
        }

        // A failure here returns null, so the event is dropped rather than sent with unstripped
        // device data.
        try
        {
            if (TryGetEventContext<Device>(@event, "device", out var device))
            {
                SanitizeDeviceInformation(device);
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e, "unable to remove data from the sentry crash event");
            return null;
        }

        return @event;
    }

    private async Task<bool> CanSendCrashLogToRemote()
    {
        if (_canSendCrashLogToRemote.HasValue)
        {
            return _canSendCrashLogToRemote.Value;
        }

        var fittingCountry = await _fittingCountryService.GetFittingCountry().ConfigureAwait(false);
        if (fittingCountry == null)
        {
            // With no fitting country, sending is allowed and nothing is cached.
            return true;
        }

        var anonymousDataCollectionEnabled = await _fittingCountryService.IsAnonymousDataCollectionAllowed(
            fittingCountry);
        _canSendCrashLogToRemote = anonymousDataCollectionEnabled;
        return _canSendCrashLogToRemote.Value;
    }

    /// <summary>
    /// Returns false when the key is missing. When the key is present, context holds the value cast
    /// to T, or null with a false result if the value is another type.
    /// </summary>
    private static bool TryGetEventContext<T>(IEventLike @event, string key, out T context) where T : class
    {
        if (!@event.Contexts.TryGetValue(key, out var value))
        {
            context = default;
            return false;
        }

        context = value as T;
        return @event.Contexts[key] is T;
    }

    //Device information can contain information about the device and the application that is using the device
    //To be sure that we don't accidentially send information about the device we remove some mobility data
    private static void SanitizeDeviceInformation(Device device)
    {
        // Clearing these six fields removes storage and memory figures from the device context
        // before it is sent.
        device.StorageSize = null;
        device.ScreenDensity = null;
        device.MemorySize = null;
        device.FreeMemory = null;
        device.FreeStorage = null;
        device.ExternalFreeStorage = null;
    }
}
