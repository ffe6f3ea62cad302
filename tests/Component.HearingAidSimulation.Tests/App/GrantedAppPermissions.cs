using Component.Contracts;

namespace Component.HearingAidSimulation.Tests.App;

/// <summary>
/// A phone on which the Bluetooth permission is granted.
/// </summary>
internal sealed class GrantedAppPermissions : IAppPermissions
{
    public Task<bool> EnsureBluetoothPermissionAsync() => Task.FromResult(true);
}
