using Component.Telecare.Connection.Models;

namespace Component.Telecare.Connection.Services.Interfaces;

/// <summary>
/// Fetches the practice by the hashed serial numbers.
/// </summary>
public interface IPracticeInfoRemoteDataManager
{
    Task<PracticeInfoWrapper> GetAsync(string serialNumberLeft, string serialNumberRight);
}
