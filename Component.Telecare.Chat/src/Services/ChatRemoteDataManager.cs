/*
 * Sends chat requests to the backend through the shared HTTP manager: a paged fetch of messages, a
 * post of one user message and a put of read-status updates. Each call builds its request from a
 * URL supplied by the URL service, a Telecare token fetched anew for that call, a correlation
 * header naming the operation, the shared content type and the shared timeout. The fetch turns any
 * non-OK result into a wrapper with an empty list and reverses the message order on success. The
 * other two calls hand the HTTP manager's result back with no further checks, and no state is kept
 * between calls beyond the injected services.
 */
using System;
using System.Collections.Generic;
using Component.Contracts;
using Component.Http.Abstractions;
using Component.Http.Services.Contracts;
using Component.Telecare.Chat.Models;
using Component.Telecare.Chat.Services.Interfaces;
using System.Threading.Tasks;
using Component.Http.Model;
using Component.Http.Services.HttpManager;

namespace Component.Telecare.Chat.Services
{
    /// <inheritdoc />
    public class ChatRemoteDataManager : IChatRemoteDataManager
    {
        #region AttributeAndConstructionCode

        /// <summary>
        /// Timeout applied to every request built here: 60000 ms, so one minute.
        /// </summary>
        private const int _timeoutInMilliseconds = 60000;
        private readonly IAuthenticationService _authenticationService;
        private readonly IBackendUrlService _backendUrlService;
        private readonly ICorrelationService _correlationService;
        private readonly IHttpManager _httpManager;

        /// <summary>
        /// Content type sent with all three requests, including the GET.
        /// </summary>
        private readonly string _contentType = "application/json-patch+json";

        /// <summary>
        /// Query parameter names for the paged fetch, combined in GetAsync.
        /// </summary>
        private readonly string _pageNumberKey = "pageNumber";
        private readonly string _pageSizeKey = "pageSize";

        /// <summary>
        ///     Initializes a new instance of the <see cref="ChatRemoteDataManager" /> class.
        /// </summary>
        /// <param name="httpManager">http Manager</param>
        /// <param name="authenticationService"></param>
        /// <param name="backendUrlService"></param>
        /// <param name="correlationService"></param>
        public ChatRemoteDataManager(IHttpManager httpManager, IAuthenticationService authenticationService, IBackendUrlService backendUrlService, ICorrelationService correlationService)
        {
            _httpManager = httpManager;
            _authenticationService = authenticationService;
            _backendUrlService = backendUrlService;
            _correlationService = correlationService;
        }

        #endregion

        /// <inheritdoc />
        /// <param name="pageNumber"></param>
        /// <param name="pageSize"></param>
        public async Task<ChatInformationWrapper> GetAsync(int pageNumber, int pageSize)
        {
            // The query string is built by plain concatenation, so pageNumber 2 and pageSize 20
            // give ChatUrl + "?pageNumber=2&pageSize=20".
            var url = _backendUrlService.ChatUrl + "?" + _pageNumberKey + "=" + pageNumber + "&" + _pageSizeKey + "=" + pageSize;

            // The token is awaited while the builder chain runs, so each fetch asks the
            // authentication service for a token before the request is built.
            Request<List<ChatInformation>> request = new RequestBuilder<List<ChatInformation>>()
                .WithUrl(url)
                .WithAuthenticationToken(await GetAuthenticationToken())
                .WithContentType(_contentType)
                .WithTimeout(_timeoutInMilliseconds)
                .WithHeaders(_correlationService.GetCorrelationHeader("App.GetChatMessages"))
                .Build();

            // The null-forgiving operator only silences nullability warnings; it does no check at
            // run time.
            Response<List<ChatInformation>> response = await _httpManager.GetAsync<List<ChatInformation>>(request)!;
            // Any state other than Ok yields an empty list rather than null, so callers can
            // iterate the result either way; the state and message carry the failure.
            if (response.ResultState != HttpOperationResultState.Ok)
            {
                return new ChatInformationWrapper(new List<ChatInformation>(), response.ResultState, response.Message);
            }

            List<ChatInformation> messages = response.Content;
            // Reverses the response's list in place, so server order A, B, C is returned as C, B,
            // A.
            messages.Reverse();

            return new ChatInformationWrapper(messages, response.ResultState, response.Message);
        }

        /// <inheritdoc />
        /// <param name="response"></param>
        public async Task<ChatResponseWrapper> PostUserMessageAsync(ChatResponse response)
        {
            Request<ChatResponse> request = new RequestBuilder<ChatResponse>()
                .WithUrl(_backendUrlService.ChatUrl)
                .WithContentType(_contentType)
                .WithModel(response)
                .WithAuthenticationToken(await GetAuthenticationToken())
                .WithHeaders(_correlationService.GetCorrelationHeader("App.SendChatMessages"))
                .WithTimeout(_timeoutInMilliseconds)
                .Build();

            // The post result is wrapped as is; unlike GetAsync, its result state is not checked
            // here.
            var postResult = await _httpManager.PostAsync<ChatResponse>(request);
            return new ChatResponseWrapper()
            {
                PostModelResult = postResult
            };
        }

        /// <inheritdoc />
        public async Task<Response> UpdateChatReadStatusAsync(List<string> messageIds)
        {
            Request<List<string>> request = new RequestBuilder<List<string>>()
                .WithUrl(_backendUrlService.ChatReadUrl)
                .WithContentType(_contentType)
                .WithModel(messageIds)
                .WithAuthenticationToken(await GetAuthenticationToken())
                .WithTimeout(_timeoutInMilliseconds)
                .WithHeaders(_correlationService.GetCorrelationHeader("App.UpdateChatReadStatus"))
                .Build();

            // The PUT response is returned to the caller unchanged.
            var updateResult = await _httpManager.PutAsync(request);
            return updateResult;
        }

        /// <summary>
        /// Shared token lookup used by all three requests.
        /// </summary>
        private async Task<string> GetAuthenticationToken()
        {
            // Asks for the "Telecare" token on every call and passes on only its Token string.
            var authToken = await _authenticationService.GetToken("Telecare");
            return authToken.Token;
        }
    }
}
