using Component.Http.Model;
using Component.Telecare.DailySatisfaction.Models;
using Component.Telecare.DailySatisfaction.Services.Interfaces;

namespace Component.Telecare.DailySatisfaction.Services;

/// <summary>
/// Ratings go straight to the backend.
/// </summary>
public class DailySatisfactionRepository(IDailySatisfactionRemoteDataManager remoteDataManager) : IDailySatisfactionRepository
{
    public Task<Response<DailySatisfactionQuestion>> PostRatingAsync(SatisfactionResponse satisfactionResponse)
    {
        return remoteDataManager.PostRatingAsync(satisfactionResponse);
    }
}
