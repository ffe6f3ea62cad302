using Component.Permission.Abstractions;
using DRALADEX.Maui.Tests;
using Maui.Essentials.Host;
using RENBEVIA.Foundation.Locator.Basic;
using PermissionStatus = Component.Permission.Abstractions.Enums.PermissionStatus;
using PermissionType = Component.Permission.Abstractions.Enums.PermissionType;

namespace Component.Permission.Maui.Tests;

[Collection(nameof(StartedApp))]
public class PermissionManagerTests(StartedApp app)
{
    [Fact]
    public async Task UnaskedPermissionIsUnknown_ARefusedPromptIsDenied_AndPermissionsWithTheirOwnManagerAreUnknownHere()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var permissions = (HostPermissions)BasicLocator.CurrentBasic.Resolve<IPermissions>();
        var manager = BasicLocator.CurrentBasic.Resolve<IPermissionManager>();
        var before = await permissions.CheckStatusAsync<Permissions.StorageRead>();
        try
        {
            Assert.Equal(PermissionStatus.Unknown, await manager.GetPermissionStatusAsync(PermissionType.Phone, default));
            var storage = await manager.RequestPermissionAsync(PermissionType.StorageRead, default);

            Assert.Equal((PermissionType.StorageRead, PermissionStatus.Denied), (storage.Type, storage.Status));
            Assert.Equal(PermissionStatus.Unknown, await manager.GetPermissionStatusAsync(PermissionType.Bluetooth, default));
            Assert.Equal(PermissionStatus.Unknown, (await manager.RequestPermissionAsync(PermissionType.Bluetooth, default)).Status);
        }
        finally
        {
            permissions.SetStatus<Permissions.StorageRead>(before);
        }
    }
}
