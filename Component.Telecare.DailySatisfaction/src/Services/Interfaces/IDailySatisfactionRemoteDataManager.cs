using Component.Http.Model;
using Component.Telecare.DailySatisfaction.Models;

namespace Component.Telecare.DailySatisfaction.Services.Interfaces;

/// <summary>
/// Posts ratings to the backend.
/// </summary>
public interface IDailySatisfactionRemoteDataManager
{
    Task<Response<DailySatisfactionQuestion>> PostRatingAsync(SatisfactionResponse satisfactionResponse);
}
