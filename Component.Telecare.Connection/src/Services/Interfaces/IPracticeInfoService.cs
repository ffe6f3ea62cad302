using Component.Telecare.Connection.Models;

namespace Component.Telecare.Connection.Services.Interfaces;

/// <summary>
/// Looks up the practice of the stored hearing aids.
/// </summary>
public interface IPracticeInfoService
{
    Task<PracticeInfoWrapper> GetHcpInformation();
}
