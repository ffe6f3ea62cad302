using Component.Contracts;
using Component.DigitalAssistant.Chat;
using Component.DigitalAssistant.Interfaces;
using Component.Http.Abstractions;
using Component.Http.Model;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;
using Component.Telecare.Chat.Services.Interfaces;
using DRALADEX.Core.Services.AuthenticationProvider;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace DRALADEX.Core.Services.DigitalAssistant;

/// <summary>
/// The assistant's values per hearing-aid assistant id on the app's backend host, as JSON:
/// <c>{BaseUri}/api/digitalassistant/{guid}/original-fitting-setting</c> and
/// <c>{BaseUri}/api/digitalassistant/{guid}/chatbot-backend-state</c>, written with PUT and read with GET.
/// </summary>
public class CloudPersistencyService : ICloudPersistencyService
{
    private const string DigitalAssistantPath = "/api/digitalassistant/";
    private const string OriginalFittingSettingPath = "/original-fitting-setting";
    private const string ChatbotBackendStatePath = "/chatbot-backend-state";
    private const string TelecareScope = nameof(AuthenticationScope.Telecare);
    private const int TimeoutInMilliseconds = 60000;

    private readonly IHttpManager _httpManager;
    private readonly IAuthenticationService _authenticationService;
    private readonly IBackendUrlService _backendUrlService;
    private readonly ICorrelationService _correlationService;
    private readonly ILogger<CloudPersistencyService> _logger;

    /// <summary>
    /// Creates the service.
    /// </summary>
    public CloudPersistencyService(IHttpManager httpManager, IAuthenticationService authenticationService,
        IBackendUrlService backendUrlService, ICorrelationService correlationService, ILogger<CloudPersistencyService> logger)
    {
        _httpManager = httpManager;
        _authenticationService = authenticationService;
        _backendUrlService = backendUrlService;
        _correlationService = correlationService;
        _logger = logger;
    }

    /// <summary>
    /// Stores the original fitting setting of the assistant; a failed call is logged.
    /// </summary>
    public async Task StoreOriginalFittingSetting(string digitalAssistantGuid, OriginalFittingSetting originalFittingSetting)
    {
        var request = await BuildRequest(digitalAssistantGuid, OriginalFittingSettingPath, originalFittingSetting, "App.StoreOriginalFittingSetting");
        var response = await _httpManager.PutAsync(request);
        LogIfFailed(response, "Original fitting setting not stored");
    }

    /// <summary>
    /// The stored original fitting setting of the assistant; null when none is stored or the call fails.
    /// </summary>
    public async Task<OriginalFittingSetting> GetOriginalFittingSetting(string digitalAssistantGuid)
    {
        var request = await BuildRequest<OriginalFittingSetting>(digitalAssistantGuid, OriginalFittingSettingPath, null, "App.GetOriginalFittingSetting");
        var response = await _httpManager.GetAsync<OriginalFittingSetting>(request);
        LogIfFailed(response, "Original fitting setting not read");
        return response.ResultState == HttpOperationResultState.Ok ? response.Content : null;
    }

    /// <summary>
    /// Stores the chatbot backend state of the assistant; a failed call is logged.
    /// </summary>
    public async Task StoreChatbotBackendState(string digitalAssistantGuid, object backendState)
    {
        var request = await BuildRequest(digitalAssistantGuid, ChatbotBackendStatePath, backendState, "App.StoreChatbotBackendState");
        var response = await _httpManager.PutAsync(request);
        LogIfFailed(response, "Chatbot backend state not stored");
    }

    /// <summary>
    /// The stored chatbot backend state of the assistant as read from its JSON; null when none is
    /// stored or the call fails.
    /// </summary>
    public async Task<object> GetChatbotBackendState(string digitalAssistantGuid)
    {
        var request = await BuildRequest<object>(digitalAssistantGuid, ChatbotBackendStatePath, null, "App.GetChatbotBackendState");
        var response = await _httpManager.GetAsync<string>(request);
        LogIfFailed(response, "Chatbot backend state not read");
        return response.ResultState == HttpOperationResultState.Ok && !string.IsNullOrEmpty(response.Content)
            ? JsonConvert.DeserializeObject(response.Content)
            : null;
    }

    private async Task<Request<T>> BuildRequest<T>(string digitalAssistantGuid, string path, T model, string operationName)
    {
        if (_backendUrlService.BaseUri is null)
        {
            await _backendUrlService.EvaluateBaseUri();
        }

        return new RequestBuilder<T>()
            .WithUrl(_backendUrlService.BaseUri + DigitalAssistantPath + Uri.EscapeDataString(digitalAssistantGuid) + path)
            .WithAuthenticationToken((await _authenticationService.GetToken(TelecareScope))?.Token)
            .WithModel(model)
            .WithTimeout(TimeoutInMilliseconds)
            .WithHeaders(_correlationService.GetCorrelationHeader(operationName))
            .Build();
    }

    private void LogIfFailed(Response response, string message)
    {
        if (response.ResultState != HttpOperationResultState.Ok)
        {
            _logger.LogInformation("{Message}: {State} {Reason}", message, response.ResultState, response.Message);
        }
    }
}
