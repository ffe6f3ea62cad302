/*
 * Sends every stored IStorageData item in one batch. It reads the functions key and five telemetry
 * settings from IConfigurationService, loads all stored items, puts their payloads into a single
 * HITelemetryData and posts it through IDataSender to the first distinct stored address. Only a
 * 201 Created response clears storage and yields true; any other status is logged through
 * OnLogError and yields false with storage untouched. Log events of the IDataSender are forwarded
 * from the constructor and detached in Dispose.
 */
using Component.Contracts;
using Component.DataCollection.Extensions;
using Component.DataCollection.Models;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Component.DataCollection.Services;

/// <summary>
/// Implementation of <see cref="IDeferredDataSender"/>.
/// </summary>
internal sealed class DeferredDataSender : IDeferredDataSender, ILogEvents, IDisposable
{
    private readonly IStorageService _storage;
    private readonly IDataSender _dataSender;
    private readonly IConfigurationService _configurationService;
    /// <summary>
    /// Instance lock, so concurrent calls on one instance send and delete one at a time, while
    /// separate instances are not serialised by it.
    /// </summary>
    private readonly object _processingLock = new();

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage(Justification = "Setting of string not relevant and event not tried")]
    public event Action<string> OnLogDebug;

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage(Justification = "Setting of string not relevant and event not tried")]
    public event Action<string> OnLogError;

    /// <summary>
    /// Initializes a new instance of the <see cref="DeferredDataSender"/> class.
    /// </summary>
    /// <param name="storage">The storage.</param>
    /// <param name="dataSender">The data sender.</param>
    public DeferredDataSender(IStorageService storage, IDataSender dataSender, IConfigurationService configurationService)
    {
        _storage = storage;
        _dataSender = dataSender;
        _configurationService = configurationService;
        // These handlers stay attached until Dispose removes them.
        _dataSender.OnLogDebug += LogDebug;
        _dataSender.OnLogError += LogError;
    }

    /// <inheritdoc/>
    public async Task<bool> SendDeferredDataAsync()
    {
        // The key is set on the shared sender before each batch, so a changed configuration value
        // takes effect on the next call.
        var key = await GetXFunctionsKeyAsync();
        _dataSender.XFunctionsKey = key;
        
        var deferredData = await _storage.GetAllAsync();
        return await SendDeferredDataAsync(deferredData);
    }

    /// <inheritdoc/>
    private async Task<bool> SendDeferredDataAsync(IEnumerable<IStorageData> data)
    {
        // Configuration is read before entering the lock because awaiting is not allowed inside a
        // lock statement.
        var telemetryData = await GetHITelemetryDataAsync();

        // Task.Run moves the blocking Send and the synchronous wait on DeleteAllAsync off the
        // caller's thread.
        return await Task.Run(() =>
        {
            lock (_processingLock)
            {
                // unknown error is the default error code, this should never happen as it is overwritten in the DataSender - Send method 
                var response = new HttpResponseMessage(HttpStatusCode.BadRequest);
                response.SetStringContent(
                    "Message could not be sent for unknown reason.".AsError(ErrorCode.Unknown, response));

                // GetHITelemetryDataAsync returns a new object, so this branch is taken; were it
                // null, the default BadRequest would lead to false.
                if (telemetryData != null)
                {
                    telemetryData.TimeStamp = DateTime.UtcNow;
                    // The stored sequence is enumerated again here and below, so any deferred
                    // conversion from GetAllAsync runs once per enumeration.
                    telemetryData.Payload = data.Select(x => x.Payload).ToList();

                    var endpoints = data.Select(x => x.Address).Distinct();
                    // We have to use the same endpoint, as the server only accepts one endpoint in one call.

                    LogDebug("Start sending deferred data...");
                    // With empty storage FirstOrDefault yields null, DataSender returns BadRequest
                    // with NoEndpoint, and the method returns false; with items for addresses A
                    // and B, every payload goes to A.
                    response = _dataSender.Send(endpoints.FirstOrDefault(), telemetryData);
                    LogDebug("Sending deferred data finished...");
                }

                // When not successful 
                if (response.StatusCode != HttpStatusCode.Created)
                {
                    // Blocks on the body read; this runs inside the lock on a pool thread.
                    var responseResult = response.Content.ReadAsStringAsync().Result;
                    var error = ($"Deferred data could not be sent and is still pending: " +
                                $"{responseResult}").AsError(ErrorCode.DeferredSendFailed, response);

                    LogError(error);
                    return false;
                }

                // Reached only after a 201 response; every stored row is removed while the lock is
                // still held.
                _storage.DeleteAllAsync().GetAwaiter().GetResult();
                return true;
            }
        });
    }

    /// <summary>
    /// The key is read fresh from configuration on every batch.
    /// </summary>
    private Task<string> GetXFunctionsKeyAsync() =>
        _configurationService.GetConfiguration<string>(DataCollectionConfigurationKeys.HttpFunctionsKey);
    
    /// <summary>
    /// Five sequential configuration reads whose order matches the HITelemetryData constructor
    /// arguments; a null setting is passed through unchanged.
    /// </summary>
    private async Task<HITelemetryData> GetHITelemetryDataAsync()
    {
        var taltalinDocumentType = await _configurationService.GetConfiguration<string>(DataCollectionConfigurationKeys.DocumentType);
        var productSource = await _configurationService.GetConfiguration<string>(DataCollectionConfigurationKeys.ProductSource);
        var clientId = await _configurationService.GetConfiguration<string>(DataCollectionConfigurationKeys.ClientId);
        var productSourceVersion = await _configurationService.GetConfiguration<string>(DataCollectionConfigurationKeys.ProductSourceVersion);
        var organization = await _configurationService.GetConfiguration<string>(DataCollectionConfigurationKeys.OrganizationId);
        return new HITelemetryData(taltalinDocumentType, productSource, clientId, productSourceVersion, organization);
    }

    /// <inheritdoc/>
    private void LogError(string message)
        => OnLogError?.Invoke(message);

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage(Justification = "Logging not tested")]
    private void LogDebug(string message)
    {
    }

    /// <inheritdoc/>
    public void Dispose()
    {
        // Detaches the forwarding handlers added in the constructor so the sender no longer calls
        // into this instance.
        _dataSender.OnLogDebug -= LogDebug;
        _dataSender.OnLogError -= LogError;
    }
}
