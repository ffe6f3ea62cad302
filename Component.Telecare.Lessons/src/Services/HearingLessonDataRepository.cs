using Component.Contracts;
using Component.Http.Services.HttpManager;
using Component.Telecare.Lessons.Models;
using Component.Telecare.Lessons.Services.Interfaces;

namespace Component.Telecare.Lessons.Services;

/// <summary>
/// Online, the lessons come from the backend and are stored; offline or on a failed fetch the
/// stored ones come back.
/// </summary>
public class HearingLessonDataRepository(IHearingLessonDetailRemoteDataManager remoteDataManager,
    IHearingLessonDetailLocalDataManager localDataManager, IInternetConnectivityWatchdog connectivityWatchdog) : IHearingLessonDataRepository
{
    public bool IsHearingLessonsFetchedFromServer { get; private set; }

    public async Task<HearingLessonsWrapper> GetAllLesson()
    {
        IsHearingLessonsFetchedFromServer = false;
        if (!await connectivityWatchdog.IsInternetConnected())
        {
            return new HearingLessonsWrapper(await localDataManager.Get(), HttpOperationResultState.Default);
        }

        var response = await remoteDataManager.GetAllAsync();
        if (response.ResultState != HttpOperationResultState.Ok || response.Content is null)
        {
            return new HearingLessonsWrapper(await localDataManager.Get(), response.ResultState);
        }

        await localDataManager.Set(response.Content);
        IsHearingLessonsFetchedFromServer = true;
        return new HearingLessonsWrapper(response.Content, HttpOperationResultState.Ok);
    }

    /// <summary>
    /// A rating the backend took marks the stored lesson as rated.
    /// </summary>
    public async Task<HttpOperationResultState> SubmitRating(HearingLessonRating rating)
    {
        var response = await remoteDataManager.PostRatingAsync(rating);
        if (response.ResultState == HttpOperationResultState.Ok)
        {
            var lessons = await localDataManager.Get();
            foreach (var lesson in lessons.Where(lesson => lesson.LessonId == rating.LessonId))
            {
                lesson.IsRated = true;
            }

            await localDataManager.Set(lessons);
        }

        return response.ResultState;
    }
}
