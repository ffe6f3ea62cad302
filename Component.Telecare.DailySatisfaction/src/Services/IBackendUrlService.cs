namespace Component.Telecare.DailySatisfaction.Services;

/// <summary>
/// The daily satisfaction backend's addresses for the environment set.
/// </summary>
public interface IBackendUrlService
{
    Task<string> GetRatingUrl();
}
