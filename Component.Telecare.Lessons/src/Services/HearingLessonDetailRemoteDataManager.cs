using Component.Contracts;
using Component.Http.Abstractions;
using Component.Http.Model;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;
using Component.Telecare.Lessons.Models;
using Component.Telecare.Lessons.Services.Interfaces;

namespace Component.Telecare.Lessons.Services;

/// <summary>
/// The lessons calls, made with the wearer's Telecare token.
/// </summary>
public class HearingLessonDetailRemoteDataManager(IHttpManager httpManager, IBackendUrlService backendUrlService,
    IAuthenticationService authenticationService, ICorrelationService correlationService) : IHearingLessonDetailRemoteDataManager
{
    private const int TimeoutInMilliseconds = 60000;

    public async Task<Response<List<HearingLessonDetail>>> GetAllAsync()
    {
        return await httpManager.GetAsync<List<HearingLessonDetail>>(await CreateRequest<object>(await backendUrlService.GetLessonsUrl(), "App.GetHearingLessons", null));
    }

    public async Task<Response> PostRatingAsync(HearingLessonRating rating)
    {
        return await httpManager.PostAsync(await CreateRequest(await backendUrlService.GetRatingUrl(), "App.PostHearingLessonRating", rating));
    }

    private async Task<Request<T>> CreateRequest<T>(string url, string operationName, T model)
    {
        var token = await authenticationService.GetToken("Telecare");
        return new RequestBuilder<T>()
            .WithUrl(url)
            .WithAuthenticationToken(token?.Token)
            .WithContentType("application/json")
            .WithTimeout(TimeoutInMilliseconds)
            .WithHeaders(correlationService.GetCorrelationHeader(operationName))
            .WithModel(model)
            .Build();
    }
}
