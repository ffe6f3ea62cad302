using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Maui.Views;
using Component.AudioVideoCall.Services.VideoCall;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.TaskExtension;

namespace Component.AudioVideoCall.Droid.Views;

/// <summary>
/// The platform screen of a running video call: started by the tap on the incoming call's notification
/// with its VoIP payload, it prepares the call, shows the call page, asks the call's permissions and
/// joins; the page's back button leaves the call and closes the screen.
/// </summary>
public class VideoCallActivity : Android.App.Activity
{
    private readonly IAVCallService _avCallService = BasicLocator.CurrentBasic.Resolve<IAVCallService>();
    private readonly IVideoCallContext _videoCallContext = BasicLocator.CurrentBasic.Resolve<IVideoCallContext>();
    private readonly IVideoCallPermissionService _videoCallPermissionService = BasicLocator.CurrentBasic.Resolve<IVideoCallPermissionService>();
    private readonly IceLinkVideoCallPage _videoCallPage = new();

    /// <summary>
    /// Whether a video call screen is open.
    /// </summary>
    public static bool IsRunning { get; set; }

    protected override void OnCreate(Android.OS.Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        IsRunning = true;
        _videoCallPage.BackButtonPressed += OnBackButtonPressed;
        StartCallAsync(Intent.GetStringExtra("payload")).AsFireAndForget();
    }

    protected override void OnDestroy()
    {
        _videoCallPage.BackButtonPressed -= OnBackButtonPressed;
        Application.Current.Windows[0].Navigation.PopModalAsync().AsFireAndForget();
        IsRunning = false;
        base.OnDestroy();
    }

    private async Task StartCallAsync(string payload)
    {
        await _avCallService.StartPrepareCall(payload);
        await Application.Current.Windows[0].Navigation.PushModalAsync(_videoCallPage);
        var videoCallStrategy = _videoCallContext.VideoCallStrategy;
        videoCallStrategy.SetUIPreparationStatus(PreparationStatus.Success);
        if (await _videoCallPermissionService.RequestPermissionsAsync(_avCallService.CallType, DevicePlatform.Android, _ => CloseCall()))
        {
            await videoCallStrategy.JoinCallAsync(new CallArgs { Platform = DevicePlatform.Android, CallView = _videoCallPage, Context = this });
        }
    }

    private void CloseCall()
    {
        _avCallService.StopPrepareCall();
        Finish();
    }

    private void OnBackButtonPressed(object sender, EventArgs e)
    {
        _avCallService.LeaveCall();
        Finish();
    }
}
