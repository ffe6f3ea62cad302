/*
 * Precondition step that deserializes the context's DownloadedFile into fitting settings. In the
 * fitting chain from PreconditionsChainProvider it follows the download step. The serialization
 * outcome is tracked before the result is checked, so failures are recorded as well as successes.
 * On failure it sets ErrorType.InvalidFormat and stops the chain. On success it stores the dto and
 * its serial numbers in the context, then returns the next handler's result, or true when it is
 * last.
 */
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Models;
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Utils;
using Microsoft.Extensions.Logging;

namespace Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility;

public class FittingSerializationPreConditionHandler : IPreconditionHandler
{
    private IPreconditionHandler? _next;
    private readonly ILogger<FittingSerializationPreConditionHandler> _logger;
    private readonly IFapiRequestDataDeserializer _fapiRequestDataDeserializer;
    private readonly IAsyncFittingDataCollectionService _asyncFittingDataCollectionService;

    public bool CheckPrecondition { get; }

    public FittingSerializationPreConditionHandler(bool checkPrecondition, IFapiRequestDataDeserializer fapiRequestDataDeserializer, IAsyncFittingDataCollectionService asyncFittingDataCollectionService, ILogger<FittingSerializationPreConditionHandler> logger)
    {
        CheckPrecondition = checkPrecondition;
        _fapiRequestDataDeserializer = fapiRequestDataDeserializer;
        _asyncFittingDataCollectionService = asyncFittingDataCollectionService;
        _logger = logger;
    }

    public void SetNext(IPreconditionHandler next)
    {
        _next = next;
    }
    /// <summary>
    /// Returns false without touching ErrorType when the context is null; when CheckPrecondition is
    /// false the check is skipped and the rest of the chain is called.
    /// </summary>
    public async Task<bool> Handle(PreconditionsContext preconditionsContext)
    {
        if (preconditionsContext is null)
            return false;
        if (CheckPrecondition == false)
            return await (_next?.Handle(preconditionsContext) ?? Task.FromResult(true));

        var downloadedFile = preconditionsContext.DownloadedFile;
        var fittingSettingsDto = _fapiRequestDataDeserializer.DeserializeFapiMetaData(downloadedFile);

        // There is no try/catch here, so an exception from the tracking service propagates out of
        // Handle instead of returning false.
        await TrackFittingFileSerializationStatus(fittingSettingsDto.IsSuccess);
        if (!fittingSettingsDto.IsSuccess)
        {
            _logger.LogError(fittingSettingsDto.Exception, "Failed to deserialize fitting settings. Exception: {Exception}", fittingSettingsDto.Exception.Message);
            preconditionsContext.ErrorType = ErrorType.InvalidFormat;
            return false;
        }

        preconditionsContext.FittingSettingsDto = fittingSettingsDto;
        preconditionsContext.FittingSettingsSerialNumbers = fittingSettingsDto.SerialNumbers;

        // The null-coalescing fallback makes the last handler in a chain report success when its
        // own check passes.
        return await (_next?.Handle(preconditionsContext) ?? Task.FromResult(true));
    }

    /// <summary>
    /// Wraps the flag in a one-entry dictionary keyed by IsFileSerializationSuccessful and awaits
    /// the tracking call.
    /// </summary>
    private async Task TrackFittingFileSerializationStatus(bool result)
    {
        var trackingProperties = new Dictionary<string, object>()
        {
            { DataTrackingFieldNames.IsFileSerializationSuccessful, result }
        };
        await _asyncFittingDataCollectionService.TrackFittingData(trackingProperties);
    }
}
