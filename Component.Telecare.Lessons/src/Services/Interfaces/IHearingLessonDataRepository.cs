using Component.Http.Services.HttpManager;
using Component.Telecare.Lessons.Models;

namespace Component.Telecare.Lessons.Services.Interfaces;

/// <summary>
/// The lessons from the backend when online, else the ones stored.
/// </summary>
public interface IHearingLessonDataRepository
{
    /// <summary>
    /// Whether the last lessons came from the backend.
    /// </summary>
    bool IsHearingLessonsFetchedFromServer { get; }

    Task<HearingLessonsWrapper> GetAllLesson();

    Task<HttpOperationResultState> SubmitRating(HearingLessonRating rating);
}
