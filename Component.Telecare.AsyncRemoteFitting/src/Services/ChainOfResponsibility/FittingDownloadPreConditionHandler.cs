/*
 * Chain link that downloads the fitting settings from the backend, records whether the download
 * succeeded, and on success stores the file in the shared context for the links after it. Any
 * non-OK result, including the PreconditionFailed the web client returns after an exception, sets
 * ErrorType to FileNotFound and stops the chain with false. When disabled it forwards the context
 * untouched, and the last link in the chain returns true.
 */
using Component.Http.Model;
using Component.Http.Services.HttpManager;
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Models;
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility.Interfaces;
using Microsoft.Extensions.Logging;

namespace Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility
{
    public class FittingDownloadPreConditionHandler : IPreconditionHandler
    {
        private IPreconditionHandler? _next;
        private readonly ILogger<FittingDownloadPreConditionHandler> _logger;
        private readonly IAsyncWebClient _asyncWebClient;
        private readonly IAsyncFittingDataCollectionService _asyncFittingDataCollectionService;

        public bool CheckPrecondition { get; }

        public FittingDownloadPreConditionHandler(bool checkPrecondition, IAsyncWebClient asyncWebClient, IAsyncFittingDataCollectionService asyncFittingDataCollectionService, ILogger<FittingDownloadPreConditionHandler> logger)
        {
            CheckPrecondition = checkPrecondition;
            _asyncWebClient = asyncWebClient;
            _asyncFittingDataCollectionService = asyncFittingDataCollectionService;
            _logger = logger;
        }

        public void SetNext(IPreconditionHandler next) { _next = next; }

        public async Task<bool> Handle(PreconditionsContext preconditionsContext)
        {
            if (preconditionsContext is null)
                return false;

            if (!CheckPrecondition)
                return await (_next?.Handle(preconditionsContext) ?? Task.FromResult(true));

            Response<dynamic> response = await _asyncWebClient.GetFittingSettings();

            // Tracking happens before the result check, so both successful and failed downloads
            // are reported.
            await TrackFittingFileDownloadStatus(response.ResultState);

            if (response.ResultState != HttpOperationResultState.OK)
            {
                _logger.LogError("Failed to download fitting settings from backend. HttpStatusCode: {HttpStatusCode}", response.ResultState);

                preconditionsContext.ErrorType = ErrorType.FileNotFound;

                return false;
            }

            // Set before forwarding, so every later handler in the chain already sees the
            // downloaded content.
            preconditionsContext.DownloadedFile = response.Content;

            return await (_next?.Handle(preconditionsContext) ?? Task.FromResult(true));
        }

        /// <summary>
        /// Sends one data-collection entry whose flag is true only for an OK result.
        /// </summary>
        private async Task TrackFittingFileDownloadStatus(HttpOperationResultState resultState)
        {
            var dataDictionary = new Dictionary<string, object>
            {
                { DataTrackingFieldNames.IsFileDownloadSuccessful, resultState == HttpOperationResultState.OK },
            };

            await _asyncFittingDataCollectionService.TrackFittingData(dataDictionary);
        }
    }
}
