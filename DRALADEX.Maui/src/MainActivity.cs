using Android.App;
using Android.Content;
using DRALADEX.Maui.AppLink;
using DRALADEX.Maui.Platform.Android.ApplicationLayer.Bluetooth;
using DRALADEX.Maui.Services.PushNotification;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui;

/// <summary>
/// The app's activity: hands notification taps and links to the app and reports the answers of
/// the system dialogs it starts.
/// </summary>
public class MainActivity : Activity
{
    /// <summary>
    /// Request code of the system's enable-Bluetooth prompt.
    /// </summary>
    public const int EnableBluetoothRequestCode = 100;

    /// <summary>
    /// Request code of the location settings dialog.
    /// </summary>
    public const int LocationSettingsRequestCode = 1;

    /// <summary>
    /// The user answered the enable-Bluetooth prompt.
    /// </summary>
    public event EventHandler<BluetoothAdapterState> UserRespondedToBluetoothRequest;

    /// <summary>
    /// The user answered the location settings dialog.
    /// </summary>
    public event EventHandler<Result> OnLocationStatusResultChange;

    /// <summary>
    /// Handles the intent the activity was started with.
    /// </summary>
    public void OnCreate(Intent intent)
    {
        Microsoft.Maui.ApplicationModel.Platform.CurrentActivity = this;
        App.UiParent = this;
        HandleIntent(intent);
    }

    protected override void OnNewIntent(Intent intent)
    {
        base.OnNewIntent(intent);
        HandleIntent(intent);
    }

    protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
    {
        base.OnActivityResult(requestCode, resultCode, data);
        switch (requestCode)
        {
            case EnableBluetoothRequestCode:
                UserRespondedToBluetoothRequest?.Invoke(this, resultCode == Result.Ok ? BluetoothAdapterState.On : BluetoothAdapterState.Off);
                break;
            case LocationSettingsRequestCode:
                OnLocationStatusResultChange?.Invoke(this, resultCode);
                break;
        }
    }

    private static void HandleIntent(Intent intent)
    {
        if (intent == null)
        {
            return;
        }

        if (intent.Action == "PushNotification")
        {
            BasicLocator.CurrentBasic.Resolve<PushNotificationHandler>().HandleRemotePushResponse(intent);
        }
        else if (intent.Data != null)
        {
            BasicLocator.CurrentBasic.Resolve<IAppLinkService>().HandleAppLinkRequest(intent.Data.ToString());
        }
    }
}
