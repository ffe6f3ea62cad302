using Component.Http.Model;
using Component.Telecare.Lessons.Models;

namespace Component.Telecare.Lessons.Services.Interfaces;

/// <summary>
/// Fetches the lessons from the backend and posts ratings to it.
/// </summary>
public interface IHearingLessonDetailRemoteDataManager
{
    Task<Response<List<HearingLessonDetail>>> GetAllAsync();

    Task<Response> PostRatingAsync(HearingLessonRating rating);
}
