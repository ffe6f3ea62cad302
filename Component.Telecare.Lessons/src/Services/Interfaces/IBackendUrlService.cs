namespace Component.Telecare.Lessons.Services.Interfaces;

/// <summary>
/// The lessons backend's addresses for the environment set.
/// </summary>
public interface IBackendUrlService
{
    Task<string> GetLessonsUrl();

    Task<string> GetRatingUrl();
}
