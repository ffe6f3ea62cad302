using RENBEVIA.Foundation.Shared.Abstractions.Models;
using SQLite;

namespace DRALADEX.Core.Services.DBManager.FoundationDB.DeviceInformationDB;

/// <summary>
/// The stored facts of the paired hearing aid on one side.
/// </summary>
[Table("DeviceInfo")]
public class DeviceInfoTable
{
    /// <summary>
    /// The side of the hearing aid; one row per side.
    /// </summary>
    [PrimaryKey]
    public Side Side { get; set; }

    /// <summary>
    /// Serial number of the hearing aid.
    /// </summary>
    public string SerialNumber { get; set; }

    /// <summary>
    /// Model number of the hearing aid.
    /// </summary>
    public string ModelNumber { get; set; }

    /// <summary>
    /// Manufacturer of the hearing aid.
    /// </summary>
    public string ManufacturerName { get; set; }
}
