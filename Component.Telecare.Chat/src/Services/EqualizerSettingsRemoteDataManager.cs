/*
 * Talks to the backend about equalizer settings: it fetches one settings record by its id and
 * posts a status message about applying those settings. Both calls fetch a Telecare token for that
 * call and send a correlation header naming the operation, the shared content type and the shared
 * timeout. The fetch wraps content, state and message without checking the state; the post returns
 * the HTTP manager's response directly.
 */
using System.Threading.Tasks;
using Component.Http.Abstractions;
using Component.Http.Model;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;
using Component.Telecare.Chat.Models;
using Component.Telecare.Chat.Services.Interfaces;
using Component.Contracts;

namespace Component.Telecare.Chat.Services
{
    /// <inheritdoc />
    public class EqualizerSettingsRemoteDataManager : IEqualizerSettingsRemoteDataManager
    {
        #region AttributeAndConstructionCode

        /// <summary>
        /// 60000 ms, so one minute, for both requests.
        /// </summary>
        private const int TimeoutInMilliseconds = 60000;
        private readonly IAuthenticationService _authenticationService;
        private readonly IBackendUrlService _backendUrlService;
        private readonly ICorrelationService _correlationService;
        private readonly IHttpManager _httpManager;

        private readonly string _contentType = "application/json-patch+json";

        /// <summary>
        ///     Initializes a new instance of the <see cref="EqualizerSettingsRemoteDataManager" /> class.
        /// </summary>
        /// <param name="httpManager">http Manager</param>
        /// <param name="backendUrlService"></param>
        /// <param name="correlationService"></param>
        /// <param name="authenticationService"></param>
        public EqualizerSettingsRemoteDataManager(IHttpManager httpManager, IBackendUrlService backendUrlService, ICorrelationService correlationService, IAuthenticationService authenticationService)
        {
            _httpManager = httpManager;
            _backendUrlService = backendUrlService;
            _correlationService = correlationService;
            _authenticationService = authenticationService;
        }

        #endregion

        /// <inheritdoc />
        public async Task<EqualizerSettingsWrapper> GetEqualizerSettingsAsync(string settingsUuid)
        {
            // The id is appended as a path segment: id "abc" gives EqualizerSettingsUrl + "/abc".
            Request<EqualizerSettings> request = new RequestBuilder<EqualizerSettings>()
                .WithUrl(_backendUrlService.EqualizerSettingsUrl + "/" + settingsUuid)
                .WithAuthenticationToken((await _authenticationService.GetToken("Telecare")).Token)
                .WithHeaders(_correlationService.GetCorrelationHeader("App.GetEqualizerSettings"))
                .WithContentType(_contentType)
                .WithTimeout(TimeoutInMilliseconds)
                .Build();

            Response<EqualizerSettings> response = await _httpManager.GetAsync<EqualizerSettings>(request);

            // Content is passed on whatever the result state, so callers must check ResultState
            // before using it.
            return new EqualizerSettingsWrapper(response.Content, response.ResultState, response.Message);
        }

        /// <inheritdoc />
        public async Task<Response> PostEqualizerSettingsApplyStatusAsync(string settingsUuid, string updateMessage)
        {
            // The apply URL is used as a composite format string with settingsUuid filling
            // placeholder {0}; a malformed format string makes string.Format throw a
            // FormatException.
            var url = string.Format(_backendUrlService.ApplyEqualizerSettingUrl, settingsUuid);

            // The status text travels as the Message property of the request body.
            RemoteTuningMessage model = new RemoteTuningMessage()
            {
                Message = updateMessage
            };

            Request<RemoteTuningMessage> request = new RequestBuilder<RemoteTuningMessage>()
                .WithUrl(url)
                .WithContentType(_contentType)
                .WithAuthenticationToken((await _authenticationService.GetToken("Telecare")).Token)
                .WithHeaders(_correlationService.GetCorrelationHeader("App.PostEqualizerSettings"))
                .WithTimeout(TimeoutInMilliseconds)
                .WithModel(model)
                .Build();

            // The POST response is returned unchanged, with no state check.
            return await _httpManager.PostAsync(request);
        }
    }
}
