/*
 * Builds authenticated backend calls for one patient's remote fitting. Each public operation first
 * fetches a token and then reads the patient id claim from that same token. It fills the id into
 * an endpoint template from the URL service and sends the request through the HTTP manager with
 * the shared content type, timeout and correlation header. The two private helpers must run in
 * that order, because the claim is read from the token the first one returns. Exceptions inside
 * each request method are caught there: the two getters return a PreconditionFailed response and
 * the status update only logs.
 */
using System.Globalization;
using Component.Contracts;
using Component.Http.Abstractions;
using Component.Http.Model;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Models;
using Microsoft.Extensions.Logging;
using Request = Component.Http.Model.Request;
using Response = Component.Http.Model.Response;

namespace Component.Telecare.AsyncRemoteFitting.Services
{
    public class AsyncWebClient : IAsyncWebClient
    {
        private readonly IBackendUrlService _backendUrlService;
        private readonly IAuthenticationService _authenticationService;
        private readonly ICorrelationService _correlationService;
        private readonly IHttpManager _httpManager;
        private readonly IJwtTokenHandlerService _jwtTokenHandlerService;
        private readonly ILogger<AsyncWebClient> _logger;

        private const string ContentType = "application/json";
        private const int RequestTimeoutInMSec = 30000;
        /// <summary>
        /// Name of the JWT claim whose value is inserted as the patient id into every endpoint this
        /// client calls.
        /// </summary>
        private const string ClaimType = "patientUuId";

        public AsyncWebClient(
            IBackendUrlService backendUrlService,
            IAuthenticationService authenticationService,
            ICorrelationService correlationService,
            IHttpManager httpManager,
            IJwtTokenHandlerService jwtTokenHandlerService,
            ILogger<AsyncWebClient> logger
        )
        {
            _backendUrlService = backendUrlService;
            _authenticationService = authenticationService;
            _correlationService = correlationService;
            _httpManager = httpManager;
            _jwtTokenHandlerService = jwtTokenHandlerService;
            _logger = logger;
        }

        public async Task<Component.Http.Model.Response<object>> GetFittingSettings()
        {
            try
            {
                var token = await GetTokenOrThrow();
                var patientUuId = GetPatientUuidFromTokenOrThrow(token);

                // The URL service supplies a template with a {0} slot, and InvariantCulture keeps
                // the formatting independent of the device locale. For example, a template ending
                // in /api/asyncremotefitting/{0} with a claim value abc123 gives a path ending in
                // /api/asyncremotefitting/abc123.
                var url = new Uri(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        _backendUrlService.DownloadFittingSettingsEndpoint,
                        patientUuId
                    )
                );

                // The token that yielded the patient id also authenticates the request, and the
                // correlation service's header is attached to every request built in this class.
                Request request = new Http.Services.HttpManager.RequestBuilder<object>()
                    .WithUrl(url)
                    .WithAuthenticationToken(token)
                    .WithContentType(ContentType)
                    .WithTimeout(RequestTimeoutInMSec)
                    .WithHeaders(_correlationService.GetCorrelationHeader())
                    .Build();

                return await _httpManager.GetAsync<object>(request);
            }
            catch (Exception exception)
            {
                _logger.LogError(
                    exception,
                    "Failed to download fitting settings from backend. Exception: {Exception}",
                    exception
                );
                // Any exception in the try, including a missing token or patient claim, is
                // reported as PreconditionFailed rather than rethrown, so callers branch on
                // ResultState alone.
                return new Component.Http.Model.Response<object>(HttpOperationResultState.PreconditionFailed);
            }
        }

        public async Task<Component.Http.Model.Response<FittingMetaData>> GetFittingMetadata()
        {
            try
            {
                var token = await GetTokenOrThrow();
                var patientUuId = GetPatientUuidFromTokenOrThrow(token);

                var url = new Uri(
                    string.Format(CultureInfo.InvariantCulture, _backendUrlService.GetFittingMetaData, patientUuId)
                );

                Request request = new Http.Services.HttpManager.RequestBuilder<object>()
                    .WithUrl(url)
                    .WithAuthenticationToken(token)
                    .WithContentType(ContentType)
                    .WithTimeout(RequestTimeoutInMSec)
                    .WithHeaders(_correlationService.GetCorrelationHeader())
                    .Build();

                // Only the result type differs from GetFittingSettings: the body is read as
                // FittingMetaData so callers can inspect the applied and deleted flags.
                return await _httpManager.GetAsync<FittingMetaData>(request);
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, "Failed to get fitting metadata: {Exception}", exception);
                return new Component.Http.Model.Response<FittingMetaData>(HttpOperationResultState.PreconditionFailed);
            }
        }

        public async Task<bool> IsNewRemoteFittingAvailable()
        {
            var response = await GetFittingMetadata();

            // Any non-OK state yields false, including the PreconditionFailed produced by the
            // catch in GetFittingMetadata. An OK result with FittingApplied false and
            // FittingDeleted false yields true, while OK with FittingDeleted true yields false.
            if (response.ResultState != HttpOperationResultState.OK)
            {
                return false;
            }

            return !response.Content.FittingApplied && !response.Content.FittingDeleted;
        }

        public async Task UpdateFittingStatus()
        {
            try
            {
                var token = await GetTokenOrThrow();
                var patientUuId = GetPatientUuidFromTokenOrThrow(token);

                var url = new Uri(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        _backendUrlService.UpdateFittingStatusEndpoint,
                        patientUuId
                    )
                );
                Component.Http.Model.Request<object> request = new Http.Services.HttpManager.RequestBuilder<object>()
                    .WithUrl(url)
                    .WithAuthenticationToken(token)
                    .WithContentType(ContentType)
                    .WithTimeout(RequestTimeoutInMSec)
                    .WithHeaders(_correlationService.GetCorrelationHeader())
                    .Build();

                // The PUT uses the same endpoint template text as the settings download, and no
                // body is set on the builder, so the verb alone separates this call from the GET
                // in GetFittingSettings.
                var response = await _httpManager.PutAsync<object>(request);

                // A non-OK result and any exception are only logged, and the method completes
                // without a value either way.
                if (response.ResultState != HttpOperationResultState.OK)
                {
                    _logger.LogError(
                        "Failed to update fitting status to backend. StatusCode: {StatusCode}, Message: {Message}",
                        response.ResultState,
                        response.Message
                    );
                }
            }
            catch (Exception exception)
            {
                _logger.LogError(
                    exception,
                    "Failed to update fitting status to backend. Exception: {Exception}",
                    exception.Message
                );
            }
        }

        /// <summary>
        /// Throws when the token is null, empty or whitespace, so no request is built without
        /// credentials. The public methods' catch blocks turn that throw into their failure
        /// handling.
        /// </summary>
        private async Task<string> GetTokenOrThrow()
        {
            var token = (await _authenticationService.GetToken("Telecare", false))
                .Token;
            ArgumentException.ThrowIfNullOrWhiteSpace(token, nameof(token));
            return token;
        }

        /// <summary>
        /// A token without the patient claim yields null from the JWT service and throws here,
        /// which the caller's catch converts into its failure result.
        /// </summary>
        private string GetPatientUuidFromTokenOrThrow(string token)
        {
            var patientUuid = _jwtTokenHandlerService.GetClaimValueFromToken(token, ClaimType);
            ArgumentException.ThrowIfNullOrWhiteSpace(patientUuid, nameof(patientUuid));
            return patientUuid;
        }
    }
}
