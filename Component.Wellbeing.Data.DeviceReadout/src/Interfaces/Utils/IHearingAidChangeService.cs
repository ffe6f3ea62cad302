using System.Threading.Tasks;

namespace Component.Wellbeing.Data.DeviceReadout.Interfaces.Utils;

/// <summary>
/// Compares the stored serial number with the current one and saves the new number.
/// </summary>
public interface IHearingAidChangeService
{
    /// <summary>
    /// Checks if the hearing aid has changed compared to the serial number stores in the config system.
    /// Also persists the new serial number in the config system.
    /// </summary>
    /// <param name="newSerialNumber">The new serial number of the readout hearing aid side.</param>
    /// <returns>True if the new serial number is different from the configured one.</returns>
    Task<bool> HearingAidHasChanged(string previousSerialNumberFromConfig, string newSerialNumber);
}
