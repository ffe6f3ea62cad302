using Component.Contracts;
using Component.Http.Abstractions;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;
using Component.Telecare.Core.Abstractions;
using Component.Telecare.Core.Abstractions.Models;
using ChatBackendUrlService = Component.Telecare.Chat.Services.Interfaces.IBackendUrlService;

namespace DRALADEX.Core.Services.Telecare;

/// <summary>
/// The professional the wearer is connected with, as the Telecare backend gives it for the
/// connection's token.
/// </summary>
public class AudiologistRepository : IAudiologistRepository
{
    private const string HcpInformationPath = "/api/app/hcp-information";
    private const string TelecareScope = "Telecare";
    private const int TimeoutInMilliseconds = 60000;

    private readonly IHttpManager _httpManager;
    private readonly ChatBackendUrlService _backendUrlService;
    private readonly IAuthenticationService _authenticationService;
    private readonly ICorrelationService _correlationService;

    /// <summary>
    /// Uses the Telecare backend's address and the connection's token.
    /// </summary>
    public AudiologistRepository(IHttpManager httpManager, ChatBackendUrlService backendUrlService, IAuthenticationService authenticationService,
        ICorrelationService correlationService)
    {
        _httpManager = httpManager;
        _backendUrlService = backendUrlService;
        _authenticationService = authenticationService;
        _correlationService = correlationService;
    }

    /// <summary>
    /// The professional's information with the state of the call.
    /// </summary>
    public async Task<HcpInformationWrapper> GetAsync()
    {
        if (_backendUrlService.BaseUri is null)
        {
            await _backendUrlService.EvaluateBaseUri();
        }

        var request = new RequestBuilder<HcpInformation>()
            .WithUrl(_backendUrlService.BaseUri + HcpInformationPath)
            .WithAuthenticationToken((await _authenticationService.GetToken(TelecareScope))?.Token)
            .WithContentType("application/json")
            .WithTimeout(TimeoutInMilliseconds)
            .WithHeaders(_correlationService.GetCorrelationHeader())
            .Build();
        var response = await _httpManager.GetAsync<HcpInformation>(request);
        return new HcpInformationWrapper { HcpInformation = response.Content, ResultState = response.ResultState };
    }
}
