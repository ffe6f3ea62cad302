using Component.Contracts;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Models;
using Component.Http.Abstractions;
using Component.Http.Model;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;
using Component.Telecare.Chat.Services.Interfaces;
using DRALADEX.Core.Services.AuthenticationProvider;
using Microsoft.Extensions.Logging;

namespace DRALADEX.Core.Services.DigitalAssistant;

/// <summary>
/// The assistant's dialog backend on the app's backend host: posts the request model to
/// <c>{BaseUri}/api/digitalassistant/dialoggraph</c> and reads the dialog graph from the answer.
/// </summary>
public class DialogGraphService : IDialogGraphService
{
    private const string DialogGraphPath = "/api/digitalassistant/dialoggraph";
    private const string TelecareScope = nameof(AuthenticationScope.Telecare);
    private const int TimeoutInMilliseconds = 60000;

    private readonly IHttpManager _httpManager;
    private readonly IAuthenticationService _authenticationService;
    private readonly IBackendUrlService _backendUrlService;
    private readonly ICorrelationService _correlationService;
    private readonly ILogger<DialogGraphService> _logger;

    /// <summary>
    /// Creates the service.
    /// </summary>
    public DialogGraphService(IHttpManager httpManager, IAuthenticationService authenticationService,
        IBackendUrlService backendUrlService, ICorrelationService correlationService, ILogger<DialogGraphService> logger)
    {
        _httpManager = httpManager;
        _authenticationService = authenticationService;
        _backendUrlService = backendUrlService;
        _correlationService = correlationService;
        _logger = logger;
    }

    /// <summary>
    /// The backend's dialog graph for the request (language, versions, hearing-aid types, cached ETag,
    /// start node); null when the backend answers without a graph or the call fails.
    /// </summary>
    public async Task<DialogGraph> GetDigitalAssistantRootNode(DigitalAssistantNodeRequestModel request)
    {
        if (_backendUrlService.BaseUri is null)
        {
            await _backendUrlService.EvaluateBaseUri();
        }

        var httpRequest = new RequestBuilder<DigitalAssistantNodeRequestModel>()
            .WithUrl(_backendUrlService.BaseUri + DialogGraphPath)
            .WithAuthenticationToken((await _authenticationService.GetToken(TelecareScope))?.Token)
            .WithModel(request)
            .WithTimeout(TimeoutInMilliseconds)
            .WithHeaders(_correlationService.GetCorrelationHeader("App.GetDialogGraph"))
            .Build();

        var response = await _httpManager.PostAsync<DialogGraph>(httpRequest);
        if (response.ResultState != HttpOperationResultState.Ok)
        {
            _logger.LogInformation("Dialog graph not received: {State} {Message}", response.ResultState, response.Message);
            return null;
        }

        return response.Content;
    }
}
