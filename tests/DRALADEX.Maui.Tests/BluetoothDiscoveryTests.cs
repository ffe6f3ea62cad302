using Android.App;
using Android.Gms.Common;
using Android.Gms.Location;
using Android.OS;
using Component.Permission.Abstractions;
using Component.Permission.Maui.Android.Bluetooth;
using DRALADEX.Core.Services.BluetoothLE;
using DRALADEX.Core.Services.PairingManager;
using Maui.Essentials.Host;
using Microsoft.Maui.ApplicationModel;
using RENBEVIA.Foundation.Locator.Basic;
using BluetoothDiscoveryService = DRALADEX.Maui.Platform.Android.ApplicationLayer.Bluetooth.BluetoothDiscoveryService;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// What the started app needs on an Android phone before it searches for hearing aids: below API 31
/// the location permission and the location service, checked and switched on through Play Services'
/// location settings (counted as on without Play Services); from API 31 the Bluetooth permission.
/// </summary>
[Collection(nameof(StartedApp))]
public class BluetoothDiscoveryTests(StartedApp app)
{
    private const BuildVersionCodes Api30 = (BuildVersionCodes)30;

    private static readonly DeviceLocationSettings LocationSettings = (DeviceLocationSettings)LocationServices.SettingsApi;

    [Fact]
    public async Task LocationOffBelowApi31_AsksTheUserToSwitchItOn_AndTheAnswerComesThroughTheActivity()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var discovery = BasicLocator.CurrentBasic.Resolve<IBluetoothDiscoveryService>();
        var permissions = (HostPermissions)BasicLocator.CurrentBasic.Resolve<IPermissions>();
        var before = await permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
        permissions.SetUserAnswer<Permissions.LocationWhenInUse>(PermissionStatus.Granted);

        await OnApi30WithLocationOffAsync(async () =>
        {
            Assert.Equal(Component.Permission.Abstractions.Enums.PermissionStatus.Granted, await discovery.RequestLocationPermission(CancellationToken.None));
            Assert.False(await discovery.IsLocationServiceEnabled(CancellationToken.None));

            Assert.False(await AnswerEnableRequestAsync(discovery, Result.Canceled));
            Assert.True(await AnswerEnableRequestAsync(discovery, Result.Ok));

            Assert.True(await discovery.IsLocationServiceEnabled(CancellationToken.None));
        }, () =>
        {
            permissions.SetUserAnswer<Permissions.LocationWhenInUse>(PermissionStatus.Denied);
            permissions.SetStatus<Permissions.LocationWhenInUse>(before);
        });
    }

    [Fact]
    public async Task WithoutPlayServices_TheLocationServiceCountsAsOn_AndTheirAbsenceIsTracked()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var discovery = BasicLocator.CurrentBasic.Resolve<IBluetoothDiscoveryService>();
        GoogleApiAvailability.Instance.DeviceStatus = ConnectionResult.ServiceMissing;
        try
        {
            await OnApi30WithLocationOffAsync(async () =>
            {
                Assert.True(await discovery.IsLocationServiceEnabled(CancellationToken.None));

                await BackendAdmin.WaitForStoredAsync(store => store["RegulatoryDeliveries"]?.AsArray()
                    .LastOrDefault(delivery => delivery["Body"]["maindata"].AsArray()
                        .Any(main => (string)main["event_type"] == "Setup Selection" && (string)main["Google Play Services"] == "Unavailable")));
            });
        }
        finally
        {
            GoogleApiAvailability.Instance.DeviceStatus = ConnectionResult.Success;
        }
    }

    [Fact]
    public async Task BluetoothPermissionFromApi31_IsAskedFor_AndTheUsersAnswerDecides()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var permissionService = BasicLocator.CurrentBasic.Resolve<IBluetoothPermissionService>();
        var permissions = (HostPermissions)BasicLocator.CurrentBasic.Resolve<IPermissions>();
        var before = await permissions.CheckStatusAsync<BluetoothPermission>();
        try
        {
            permissions.SetUserAnswer<BluetoothPermission>(PermissionStatus.Denied);
            Assert.False(await permissionService.IsBluetoothPermissionGranted());

            permissions.SetUserAnswer<BluetoothPermission>(PermissionStatus.Granted);
            Assert.True(await permissionService.IsBluetoothPermissionGranted());
        }
        finally
        {
            permissions.SetUserAnswer<BluetoothPermission>(PermissionStatus.Denied);
            permissions.SetStatus<BluetoothPermission>(before);
        }
    }

    /// <summary>
    /// Runs the test on a phone with API 30 whose location service is off, and gives the phone back as it was.
    /// </summary>
    private static async Task OnApi30WithLocationOffAsync(Func<Task> test, Action restore = null)
    {
        Build.VERSION.SdkInt = Api30;
        LocationSettings.IsLocationOn = false;
        try
        {
            await test();
        }
        finally
        {
            LocationSettings.IsLocationOn = true;
            Build.VERSION.SdkInt = BuildVersionCodes.S;
            restore?.Invoke();
        }
    }

    /// <summary>
    /// Asks for the location service, and answers the settings dialog as the user does once it is up; on Ok the
    /// system switches location on.
    /// </summary>
    private async Task<bool> AnswerEnableRequestAsync(IBluetoothDiscoveryService discovery, Result answer)
    {
        var requests = EnableRequests();
        var request = discovery.RequestToEnableLocationServices(CancellationToken.None);
        await StartedApp.WaitAsync(() => Task.FromResult(EnableRequests() == requests + 1));

        LocationSettings.IsLocationOn = answer == Result.Ok;
        await StartedApp.WaitAsync(() =>
        {
            app.Platform.Activity.DeliverActivityResult(BluetoothDiscoveryService.EnableLocationRequestCode, answer, null);
            return Task.FromResult(request.IsCompleted);
        });
        return await request;
    }

    private int EnableRequests() => app.Platform.Activity.StartedActivitiesForResult
        .Count(started => started.Intent.Action == DeviceLocationSettings.LocationSourceSettingsAction
                          && started.RequestCode == BluetoothDiscoveryService.EnableLocationRequestCode);
}
