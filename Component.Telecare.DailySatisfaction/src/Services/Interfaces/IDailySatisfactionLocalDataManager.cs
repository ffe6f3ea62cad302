using Component.Telecare.DailySatisfaction.Models;

namespace Component.Telecare.DailySatisfaction.Services.Interfaces;

/// <summary>
/// The locally stored daily satisfaction state.
/// </summary>
public interface IDailySatisfactionLocalDataManager
{
    Task<DailySatisfactionSettings> Get();

    Task Set(DailySatisfactionSettings settings);
}
