using Component.Http.Abstractions;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;
using Component.Telecare.Connection.Models;

namespace Component.Telecare.Connection.Services;

/// <summary>
/// Posts a connect call with the generated password and reads the login data from the answer.
/// </summary>
public abstract class ConnectionStrategy(IHttpManager httpManager, ICorrelationService correlationService) : IConnectionWaySpecificStrategy
{
    private const int TimeoutInMilliseconds = 60000;

    public abstract TelecareConnectionWay ConnectionWay { get; }

    public string LocalizationTextLoadingView => LocalizationKeys.AudiologistHearingAidDataFetchingText;

    public abstract Task<TelecareConnectionResponseWrapper> ConnectAsync(string password);

    protected async Task<TelecareConnectionResponseWrapper> PostAsync(string url, IDictionary<string, string> model)
    {
        var request = new RequestBuilder<IDictionary<string, string>>()
            .WithUrl(url)
            .WithContentType("application/json")
            .WithTimeout(TimeoutInMilliseconds)
            .WithHeaders(correlationService.GetCorrelationHeader())
            .WithModel(model)
            .Build();

        var response = await httpManager.PostAsync<ConnectionResponse>(request);
        return new TelecareConnectionResponseWrapper(response.Content, response.ResultState, response.Message);
    }
}
