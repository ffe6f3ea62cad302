using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Core.Services.DBManager.FoundationDB.DeviceInformationDB;

/// <summary>
/// The facts of the paired hearing aids as stored in the app's database; null for a side with no
/// stored row.
/// </summary>
public class DeviceInformationManager : IDeviceInformationManager
{
    private readonly FoundationDatabase _database;

    public DeviceInformationManager(FoundationDatabase database)
    {
        _database = database;
    }

    /// <inheritdoc />
    public string SerialNumberLeft => Get(Side.Left)?.SerialNumber;

    /// <inheritdoc />
    public string SerialNumberRight => Get(Side.Right)?.SerialNumber;

    /// <inheritdoc />
    public string ModelNumberLeft => Get(Side.Left)?.ModelNumber;

    /// <inheritdoc />
    public string ModelNumberRight => Get(Side.Right)?.ModelNumber;

    /// <summary>
    /// The manufacturer stored for the left side, else the one stored for the right side.
    /// </summary>
    public string ManufacturerName => Get(Side.Left)?.ManufacturerName ?? Get(Side.Right)?.ManufacturerName;

    /// <inheritdoc />
    public void Store(IEnumerable<DeviceInfoTable> devices) => _database.Connection.RunInTransaction(() =>
    {
        _database.Connection.DeleteAll<DeviceInfoTable>();
        _database.Connection.InsertAll(devices);
    });

    private DeviceInfoTable Get(Side side) => _database.Connection.Find<DeviceInfoTable>(side);
}
