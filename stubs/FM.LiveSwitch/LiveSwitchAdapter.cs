// Stand-in for the platform's LiveSwitch adapter over the FM.LiveSwitch SDK and its gateway (neither is served by any registry).
using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Models.LiveSwitch;
using Component.AudioVideoCall.Services.LiveSwitch;

namespace FM.LiveSwitch
{
    /// <summary>
    /// Keeps one client and its channel in memory: a client must be created, given a token and
    /// registered before it can join; messages sent while joined are kept as the channel's traffic.
    /// No media flows.
    /// </summary>
    public class LiveSwitchAdapter : ILiveSwitchAdapter
    {
        private readonly List<KeyValuePair<string, string>> _sentMessages = new();
        private LiveSwitchCallArgs _clientArgs;
        private string _clientId;
        private string _token;
        private bool _isRegistered;
        private CallArgs _joinedCallArgs;

        /// <inheritdoc />
        public event EventHandler<MessageReceivedEventArgs>? MessageReceived;

        /// <inheritdoc />
        public event EventHandler<CallConnectionState> ConnectionStateChanged;

        /// <summary>
        /// Messages sent over the joined channel, in order.
        /// </summary>
        public IReadOnlyList<KeyValuePair<string, string>> SentMessages => _sentMessages;

        /// <summary>
        /// The register token the client was given, or null.
        /// </summary>
        public string Token => _token;

        /// <summary>
        /// True while the channel is joined.
        /// </summary>
        public bool IsJoined => _joinedCallArgs != null;

        /// <summary>
        /// True while the local audio is muted.
        /// </summary>
        public bool IsAudioMuted { get; private set; }

        /// <summary>
        /// True while the local video is off.
        /// </summary>
        public bool IsVideoMuted { get; private set; }

        /// <summary>
        /// True while the local media is paused.
        /// </summary>
        public bool IsLocalMediaPaused { get; private set; }

        /// <inheritdoc />
        public string CreateClient(LiveSwitchCallArgs callArgs)
        {
            _clientArgs = callArgs ?? throw new ArgumentNullException(nameof(callArgs));
            _clientId = Guid.NewGuid().ToString("N");
            _token = null;
            _isRegistered = false;
            return _clientId;
        }

        /// <inheritdoc />
        public void SetToken(string token)
        {
            if (_clientId == null)
            {
                throw new InvalidOperationException("No client has been created.");
            }
            _token = token;
        }

        /// <inheritdoc />
        public void RegisterClient()
        {
            if (_clientId == null || string.IsNullOrEmpty(_token))
            {
                throw new InvalidOperationException("The client needs a register token before it can register.");
            }
            _isRegistered = true;
            ConnectionStateChanged?.Invoke(this, CallConnectionState.Initializing);
        }

        /// <inheritdoc />
        public void JoinCall(CallArgs callArgs)
        {
            if (!_isRegistered)
            {
                ConnectionStateChanged?.Invoke(this, CallConnectionState.Failed);
                return;
            }
            ConnectionStateChanged?.Invoke(this, CallConnectionState.Connecting);
            _joinedCallArgs = callArgs;
            ConnectionStateChanged?.Invoke(this, CallConnectionState.Connected);
        }

        /// <inheritdoc />
        public void SendMessage(string msgKey, string msgValue)
        {
            if (IsJoined)
            {
                _sentMessages.Add(new KeyValuePair<string, string>(msgKey, msgValue));
            }
        }

        /// <summary>
        /// A message from the remote side of the joined channel.
        /// </summary>
        public void ReceiveMessage(string msgKey, string msgValue)
        {
            if (IsJoined)
            {
                MessageReceived?.Invoke(this, new MessageReceivedEventArgs(_joinedCallArgs.SessionId, msgKey, msgValue));
            }
        }

        /// <inheritdoc />
        public void ToggleAudio() => IsAudioMuted = !IsAudioMuted;

        /// <inheritdoc />
        public void ToggleVideo() => IsVideoMuted = !IsVideoMuted;

        /// <inheritdoc />
        public void PauseLocalMedia() => IsLocalMediaPaused = true;

        /// <inheritdoc />
        public void ResumeLocalMedia() => IsLocalMediaPaused = false;

        /// <inheritdoc />
        public void LeaveCall() => Close();

        /// <inheritdoc />
        public void LeaveChannel() => Close();

        /// <inheritdoc />
        public void EndCall() => Close();

        /// <inheritdoc />
        public void DeclineCall() => Close();

        private void Close()
        {
            bool wasOpen = IsJoined || _isRegistered;
            _joinedCallArgs = null;
            _isRegistered = false;
            _clientId = null;
            _token = null;
            _clientArgs = null;
            IsAudioMuted = false;
            IsVideoMuted = false;
            IsLocalMediaPaused = false;
            if (wasOpen)
            {
                ConnectionStateChanged?.Invoke(this, CallConnectionState.Closing);
                ConnectionStateChanged?.Invoke(this, CallConnectionState.Closed);
            }
        }
    }
}
