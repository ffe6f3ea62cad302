using Component.Consent.Abstraction;
using Component.Contracts;
using Component.DataCollection.Services;
using Microsoft.Extensions.Logging;

namespace DRALADEX.Core.Components.Contracts.Services;

/// <summary>
/// The app's data tracking: the data collection component's tracking service, so the tracking
/// and feature-tracking contracts keep one instance.
/// </summary>
public class DataTrackingService(IConsentService consentService, IStorageService storageService, IDeferredDataSender deferredDataSender,
    IConfigurationService configurationService, IDateTimeProvider dateTimeProvider, ILogger<Component.DataCollection.Services.DataTrackingService> logger)
    : Component.DataCollection.Services.DataTrackingService(consentService, storageService, deferredDataSender, configurationService, dateTimeProvider, logger);
