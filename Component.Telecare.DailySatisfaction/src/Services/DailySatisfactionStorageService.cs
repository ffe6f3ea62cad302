using Component.Contracts;
using Component.Telecare.DailySatisfaction.Models;
using Component.Telecare.DailySatisfaction.Services.Interfaces;

namespace Component.Telecare.DailySatisfaction.Services;

/// <summary>
/// Keeps the settings row in the app's database; a new row when none is stored.
/// </summary>
public class DailySatisfactionStorageService(IDatabaseStorageService databaseStorageService) : IDailySatisfactionStorageService
{
    public async Task<DailySatisfactionSettings> GetSettings()
    {
        await databaseStorageService.CreateTable<DailySatisfactionSettings>();
        return (await databaseStorageService.GetEntries<DailySatisfactionSettings>()).FirstOrDefault() ?? new DailySatisfactionSettings();
    }

    public async Task SaveSettings(DailySatisfactionSettings settings)
    {
        await databaseStorageService.CreateTable<DailySatisfactionSettings>();
        await databaseStorageService.SaveEntry(settings);
    }
}
