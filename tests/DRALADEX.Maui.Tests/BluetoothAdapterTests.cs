using Android.App;
using Android.Bluetooth;
using DRALADEX.Core.Services.BluetoothLE;
using RENBEVIA.Foundation.Bluetooth;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The started app's Android Bluetooth adapter service with Bluetooth switched off on the phone.
/// </summary>
[Collection(nameof(StartedApp))]
public class BluetoothAdapterTests(StartedApp app)
{
    [Fact]
    public async Task BluetoothOff_AsksTheUserToSwitchItOn_AndTheAnswerComesThroughTheActivity()
    {
        var adapterService = BasicLocator.CurrentBasic.Resolve<BluetoothAdapterServiceBase>();
        Adapter.IsOn = false;
        try
        {
            Assert.False(await AnswerEnableRequestAsync(adapterService, Result.Canceled));

            Assert.True(await AnswerEnableRequestAsync(adapterService, Result.Ok));
        }
        finally
        {
            Adapter.IsOn = true;
        }
    }

    /// <summary>
    /// Asks for Bluetooth, and answers the system's prompt as the user does; on Ok the system switches it on.
    /// </summary>
    private async Task<bool> AnswerEnableRequestAsync(BluetoothAdapterServiceBase adapterService, Result answer)
    {
        var requests = EnableRequests();
        var request = adapterService.RequestTheUserToEnableBluetooth();
        await StartedApp.WaitAsync(() => Task.FromResult(EnableRequests() == requests + 1));

        Adapter.IsOn = answer == Result.Ok;
        app.Platform.Activity.DeliverActivityResult(MainActivity.EnableBluetoothRequestCode, answer, null);
        return await request;
    }

    private int EnableRequests() => app.Platform.Activity.StartedActivitiesForResult
        .Count(started => started.Intent.Action == BluetoothAdapter.ActionRequestEnable && started.RequestCode == MainActivity.EnableBluetoothRequestCode);
}
