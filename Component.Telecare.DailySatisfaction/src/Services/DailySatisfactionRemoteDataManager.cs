using Component.Contracts;
using Component.Http.Abstractions;
using Component.Http.Model;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;
using Component.Telecare.DailySatisfaction.Models;
using Component.Telecare.DailySatisfaction.Services.Interfaces;

namespace Component.Telecare.DailySatisfaction.Services;

/// <summary>
/// Posts the rating with the wearer's Telecare token; the answer may carry a follow-up question.
/// </summary>
public class DailySatisfactionRemoteDataManager(IHttpManager httpManager, IBackendUrlService backendUrlService,
    IAuthenticationService authenticationService, ICorrelationService correlationService) : IDailySatisfactionRemoteDataManager
{
    private const int TimeoutInMilliseconds = 60000;

    public async Task<Response<DailySatisfactionQuestion>> PostRatingAsync(SatisfactionResponse satisfactionResponse)
    {
        var token = await authenticationService.GetToken("Telecare");
        var request = new RequestBuilder<SatisfactionResponse>()
            .WithUrl(await backendUrlService.GetRatingUrl())
            .WithAuthenticationToken(token?.Token)
            .WithContentType("application/json")
            .WithTimeout(TimeoutInMilliseconds)
            .WithHeaders(correlationService.GetCorrelationHeader("App.PostDailySatisfactionRating"))
            .WithModel(satisfactionResponse)
            .Build();

        return await httpManager.PostAsync<DailySatisfactionQuestion>(request);
    }
}
