using DRALADEX.Core.Services.DBManager.FoundationDB.DeviceInformationDB;

namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// The stored facts of the paired hearing aids.
/// </summary>
public interface IDeviceInformationManager
{
    /// <summary>
    /// Serial number of the left hearing aid.
    /// </summary>
    string SerialNumberLeft { get; }

    /// <summary>
    /// Serial number of the right hearing aid.
    /// </summary>
    string SerialNumberRight { get; }

    /// <summary>
    /// Model number of the left hearing aid.
    /// </summary>
    string ModelNumberLeft { get; }

    /// <summary>
    /// Model number of the right hearing aid.
    /// </summary>
    string ModelNumberRight { get; }

    /// <summary>
    /// Manufacturer of the hearing aids.
    /// </summary>
    string ManufacturerName { get; }

    /// <summary>
    /// Stores the facts of the paired hearing aids, one per side, in place of those stored before.
    /// </summary>
    void Store(IEnumerable<DeviceInfoTable> devices);
}
