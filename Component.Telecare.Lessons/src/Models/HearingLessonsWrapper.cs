using Component.Http.Services.HttpManager;

namespace Component.Telecare.Lessons.Models;

/// <summary>
/// The lessons with the state of the fetch: Default when they come from the local store only.
/// </summary>
public class HearingLessonsWrapper(IList<HearingLessonDetail> hearingLessons, HttpOperationResultState resultState)
{
    public IList<HearingLessonDetail> HearingLessons { get; } = hearingLessons;

    public HttpOperationResultState ResultState { get; } = resultState;
}
