/*
 * Fetches practice information for a pair of serial numbers from a backend URL and returns it as a
 * PracticeInfoWrapper. GetAsync builds the query URL with CreateUri, sends a GET through the
 * injected HTTP manager with a correlation header and a fixed timeout, and copies the response
 * content, state and message into the wrapper. If neither serial number is usable, no request is
 * sent.
 */
using Component.Telecare.Connection.Models;
using Component.Telecare.Connection.Services.Interfaces;
using Component.Http.Abstractions;
using Component.Http.Model;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;

namespace Component.Telecare.Connection.Services
{
    public class PracticeInfoRemoteDataManager : IPracticeInfoRemoteDataManager
    {
        private readonly IHttpManager _httpManager;
        private readonly IBackendUrlService _backendUrlService;
        private readonly ICorrelationService _correlationService;
        /// <summary>
        /// Each request is allowed 60 seconds before timing out.
        /// </summary>
        private const int TimeoutInMilliseconds = 60000;
        private readonly string _contentType = "application/json-patch+json";

        public PracticeInfoRemoteDataManager(IHttpManager httpManager, IBackendUrlService backendUrlService,
            ICorrelationService correlationService)
        {
            _httpManager = httpManager;
            _backendUrlService = backendUrlService;
            _correlationService = correlationService;
        }

        public async Task<PracticeInfoWrapper> GetAsync(string serialNumberLeft, string serialNumberRight)
        {
            PracticeInfoWrapper result;

            try
            {
                var uri = CreateUri(_backendUrlService.PracticeInfoUrl, serialNumberLeft, serialNumberRight);
                // A null URI means both serial numbers are null, empty or whitespace, so the
                // caller gets NoContent with an empty message instead of an exception.
                if (uri == null)
                {
                    return new PracticeInfoWrapper(null, HttpOperationResultState.NoContent, "");
                }

                var requestMessage = new RequestBuilder<PracticeInfoModel>()
                    .WithUrl(uri)
                    .WithContentType(_contentType)
                    .WithTimeout(TimeoutInMilliseconds)
                    .WithHeaders(_correlationService.GetCorrelationHeader())
                    .Build();

                var responseMessage = await _httpManager.GetAsync<PracticeInfoModel>(requestMessage);

                // Content, result state and message are passed on unchanged, so any error state
                // from the HTTP manager reaches the caller.
                result = new PracticeInfoWrapper(responseMessage.Content, responseMessage.ResultState, responseMessage.Message);
            }
            catch (Exception)
            {
                // An exception produces null content with state UnknownError, as the HTTP manager
                // reports a request that throws.
                result = new PracticeInfoWrapper(null, HttpOperationResultState.UnknownError, "");
            }

            return result;
        }

        /// <summary>
        /// Adds a query parameter only for a serial number that is not blank. For example, left
        /// "A1" and right " " give "{url}?serialNumberLeft=A1".
        /// </summary>
        private static string CreateUri(string practiceInfoUrl, string serialNumberLeft, string serialNumberRight)
        {
            if (!string.IsNullOrWhiteSpace(serialNumberLeft) && !string.IsNullOrWhiteSpace(serialNumberRight))
            {
                return $"{practiceInfoUrl}?serialNumberLeft={serialNumberLeft}&serialNumberRight={serialNumberRight}";
            }
            if (!string.IsNullOrWhiteSpace(serialNumberLeft))
            {
                return $"{practiceInfoUrl}?serialNumberLeft={serialNumberLeft}";
            }
            if (!string.IsNullOrWhiteSpace(serialNumberRight))
            {
                return $"{practiceInfoUrl}?serialNumberRight={serialNumberRight}";
            }

            return null;
        }
    }
}
