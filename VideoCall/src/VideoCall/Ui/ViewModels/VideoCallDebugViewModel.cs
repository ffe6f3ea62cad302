using Android.Content;
using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Droid.Views;
using Component.AudioVideoCall.Models.LiveSwitch;
using Component.AudioVideoCall.Services.VideoCall;
using Component.Contracts.Commands;
using DRALADEX.Navigation.MVVM;
using Newtonsoft.Json;

namespace VideoCall.Ui.ViewModels;

/// <summary>
/// The video call debug page: reads the VoIP configuration of a typed session and starts its call
/// on the call screen, as the incoming call's notification does, showing whether a call is ongoing.
/// </summary>
public class VideoCallDebugViewModel : PropertyChangedHandlerBase
{
    private readonly IVideoCallBackendService _videoCallBackendService;
    private readonly IAVCallService _avCallService;
    private string _entryText;
    private string _getVideoCallConfigurationsText;
    private int _selectedLogLevelIndex;
    private int _selectedIceGatheringPolicyIndex;
    private bool _isIceLinkLogEnabled;

    public VideoCallDebugViewModel(IVideoCallBackendService videoCallBackendService, IAVCallService avCallService)
    {
        _videoCallBackendService = videoCallBackendService;
        _avCallService = avCallService;
        GetCommand = new Component.Command.AsyncCommand(_ => GetVideoCallConfigurationAsync());
        ConnectCommand = new Component.Command.Command(_ => Connect());
    }

    public IList<string> LogLevels { get; } = Enum.GetNames<IceLinkLogLevel>();

    public IList<string> IceGatheringPolicies { get; } = Enum.GetNames<IceGatheringPolicy>();

    public int SelectedLogLevelIndex { get => _selectedLogLevelIndex; set => SetProperty(ref _selectedLogLevelIndex, value); }

    public int SelectedIceGatheringPolicyIndex { get => _selectedIceGatheringPolicyIndex; set => SetProperty(ref _selectedIceGatheringPolicyIndex, value); }

    public bool IsIceLinkLogEnabled { get => _isIceLinkLogEnabled; set => SetProperty(ref _isIceLinkLogEnabled, value); }

    /// <summary>
    /// The session id the user typed.
    /// </summary>
    public string EntryText { get => _entryText; set => SetProperty(ref _entryText, value); }

    /// <summary>
    /// The session's VoIP configuration, or why a command failed.
    /// </summary>
    public string GetVideoCallConfigurationsText { get => _getVideoCallConfigurationsText; set => SetProperty(ref _getVideoCallConfigurationsText, value); }

    public bool VideoCallOngoingFlag => _avCallService.IsCallInProgress;

    public ICommand GetCommand { get; }

    public ICommand ConnectCommand { get; }

    private async Task GetVideoCallConfigurationAsync()
    {
        try
        {
            var configuration = await _videoCallBackendService.GetVoipConfigurationAsync<LiveSwitchVoipConfiguration>(new VoipPayload { SessionId = EntryText });
            GetVideoCallConfigurationsText = configuration.ToString();
        }
        catch (Exception exception)
        {
            GetVideoCallConfigurationsText = exception.Message;
        }
    }

    /// <summary>
    /// Opens the call screen with the payload of the portal's video call of the session, as the
    /// tap on its notification does; the call's connection states then show here.
    /// </summary>
    private void Connect()
    {
        try
        {
            _avCallService.ConnectionStateChanged -= OnConnectionStateChanged;
            _avCallService.ConnectionStateChanged += OnConnectionStateChanged;
            var intent = new Intent(global::Android.App.Application.Context, typeof(VideoCallActivity));
            intent.SetFlags(ActivityFlags.NewTask);
            intent.PutExtra("payload", JsonConvert.SerializeObject(new VoipPayload { SessionId = EntryText, Origin = CallOrigin.Portal, CallType = CallType.Video }));
            global::Android.App.Application.Context.StartActivity(intent);
        }
        catch (Exception exception)
        {
            GetVideoCallConfigurationsText = exception.Message;
        }
    }

    private void OnConnectionStateChanged(object sender, CallConnectionState callConnectionState)
    {
        if (callConnectionState == CallConnectionState.Failed)
        {
            GetVideoCallConfigurationsText = $"{EntryText}: {callConnectionState}";
        }

        OnPropertyChanged(nameof(VideoCallOngoingFlag));
    }
}
