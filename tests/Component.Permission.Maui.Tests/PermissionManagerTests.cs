using Android.OS;
using Component.Permission.Abstractions;
using Component.Permission.Abstractions.Bluetooth;
using Component.Permission.Maui;
using Component.Permission.Maui.Android.Bluetooth;
using Component.Permission.Maui.Android.Notifications;
using Maui.Essentials.Host;
using Microsoft.Extensions.DependencyInjection;
using PermissionStatus = Component.Permission.Abstractions.Enums.PermissionStatus;
using PermissionType = Component.Permission.Abstractions.Enums.PermissionType;

namespace Component.Permission.Maui.Tests;

public class PermissionManagerTests
{
    private readonly HostPermissions _permissions;
    private readonly ServiceProvider _services;

    public PermissionManagerTests()
    {
        var mainThread = new HostMainThread();
        _permissions = new HostPermissions(mainThread);
        var services = new ServiceCollection();
        PermissionBase.Init(services);
        BluetoothPermissionInitializer.Init(services);
        NotificationsPermissionInitializer.Init(services);
        services.AddSingleton<IPermissions>(_permissions);
        services.AddSingleton<IMainThread>(mainThread);
        _services = services.BuildServiceProvider();
    }

    [Fact]
    public async Task ChecksAndRequestsOnTheMainThread()
    {
        var manager = _services.GetRequiredService<IPermissionManager>();
        _permissions.SetStatus<Permissions.Camera>(Microsoft.Maui.ApplicationModel.PermissionStatus.Granted);
        _permissions.SetUserAnswer<Permissions.Microphone>(Microsoft.Maui.ApplicationModel.PermissionStatus.Granted);

        Assert.Equal(PermissionStatus.Granted, await manager.GetPermissionStatusAsync(PermissionType.Camera, default));
        Assert.Equal(PermissionStatus.Unknown, await manager.GetPermissionStatusAsync(PermissionType.Microphone, default));
        var microphone = await manager.RequestPermissionAsync(PermissionType.Microphone, default);
        var storage = await manager.RequestPermissionAsync(PermissionType.StorageRead, default);

        Assert.Equal((PermissionType.Microphone, PermissionStatus.Granted), (microphone.Type, microphone.Status));
        Assert.Equal(PermissionStatus.Denied, storage.Status);
        Assert.Equal(PermissionStatus.Unknown, await manager.GetPermissionStatusAsync(PermissionType.Bluetooth, default));
    }

    [Fact]
    public async Task BluetoothAsksForBluetoothFromApi31AndForLocationBefore()
    {
        var manager = _services.GetRequiredService<IBluetoothPermissionManager>();
        _permissions.SetUserAnswer<BluetoothPermission>(Microsoft.Maui.ApplicationModel.PermissionStatus.Granted);
        var sdkInt = Build.VERSION.SdkInt;
        try
        {
            Build.VERSION.SdkInt = BuildVersionCodes.S;
            var bluetooth = await manager.RequestPermission();
            Build.VERSION.SdkInt = BuildVersionCodes.S - 1;
            var location = await manager.RequestPermission();

            Assert.Equal((PermissionStatus.Granted, typeof(BluetoothPermission)), (bluetooth.Item1, bluetooth.Item2));
            Assert.Equal((PermissionStatus.Denied, typeof(Permissions.LocationWhenInUse)), (location.Item1, location.Item2));
            Assert.Equal(PermissionStatus.Denied, (await manager.CheckPermissionStatus()).Item1);
        }
        finally
        {
            Build.VERSION.SdkInt = sdkInt;
        }
    }

    [Fact]
    public async Task NotificationsAreCheckedAndRequested()
    {
        var manager = _services.GetRequiredService<INotificationsPermissionManager>();
        _permissions.SetUserAnswer<NotificationsPermission>(Microsoft.Maui.ApplicationModel.PermissionStatus.Granted);

        Assert.Equal((PermissionStatus.Unknown, typeof(NotificationsPermission)), await manager.CheckPermissionStatus());
        Assert.Equal((PermissionStatus.Granted, typeof(NotificationsPermission)), await manager.RequestPermission());
    }
}
