using Component.Telecare.DailySatisfaction.Models;
using Component.Telecare.DailySatisfaction.Services.Interfaces;

namespace Component.Telecare.DailySatisfaction.Services;

/// <summary>
/// Reads and writes the daily satisfaction state through the storage service.
/// </summary>
public class DailySatisfactionLocalDataManager(IDailySatisfactionStorageService storageService) : IDailySatisfactionLocalDataManager
{
    public Task<DailySatisfactionSettings> Get() => storageService.GetSettings();

    public Task Set(DailySatisfactionSettings settings) => storageService.SaveSettings(settings);
}
