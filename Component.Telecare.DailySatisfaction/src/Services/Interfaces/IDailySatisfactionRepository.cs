using Component.Http.Model;
using Component.Telecare.DailySatisfaction.Models;

namespace Component.Telecare.DailySatisfaction.Services.Interfaces;

/// <summary>
/// Where the questionnaire sends its rating.
/// </summary>
public interface IDailySatisfactionRepository
{
    Task<Response<DailySatisfactionQuestion>> PostRatingAsync(SatisfactionResponse satisfactionResponse);
}
