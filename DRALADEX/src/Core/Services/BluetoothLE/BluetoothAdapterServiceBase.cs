using Component.Contracts;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using DRALADEX.Core.Services.Notifications;
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace DRALADEX.Core.Services.BluetoothLE;

/// <summary>
/// The phone's Bluetooth adapter: whether it is on, and asking the user to switch it on.
/// </summary>
public abstract class BluetoothAdapterServiceBase(IAdapter adapter, INotificationHelper notificationHelper,
    IConfigurationService configurationService, IFoundationConfigurationManager foundationConfigurationManager)
{
    /// <summary>
    /// The phone's Bluetooth adapter.
    /// </summary>
    protected IAdapter Adapter { get; } = adapter;

    /// <summary>
    /// Whether the platform reports Bluetooth on.
    /// </summary>
    protected abstract Task<bool> IsBluetoothEnabledNative();

    /// <summary>
    /// Asks the user to switch Bluetooth on; true when it is on afterwards.
    /// </summary>
    protected abstract Task<bool> RequestTheUserToEnableBluetoothNative(CancellationToken cancellationToken);

    /// <summary>
    /// Whether Bluetooth is on.
    /// </summary>
    public Task<bool> IsBluetoothEnabled() => IsBluetoothEnabledNative();

    /// <summary>
    /// Asks the user to switch Bluetooth on unless it is on already.
    /// </summary>
    public async Task<bool> RequestTheUserToEnableBluetooth(CancellationToken cancellationToken = default)
    {
        return await IsBluetoothEnabled() || await RequestTheUserToEnableBluetoothNative(cancellationToken);
    }
}
