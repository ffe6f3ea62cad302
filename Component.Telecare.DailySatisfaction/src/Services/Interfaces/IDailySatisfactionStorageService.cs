using Component.Telecare.DailySatisfaction.Models;

namespace Component.Telecare.DailySatisfaction.Services.Interfaces;

/// <summary>
/// The daily satisfaction table in the app's database.
/// </summary>
public interface IDailySatisfactionStorageService
{
    Task<DailySatisfactionSettings> GetSettings();

    Task SaveSettings(DailySatisfactionSettings settings);
}
