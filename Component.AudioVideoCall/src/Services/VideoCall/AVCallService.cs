/*
 * Bridges one VoIP call to whichever video call strategy suits its payload. StartPrepareCall
 * deserializes the JSON payload and asks IVideoCallContext for a strategy. It then subscribes to
 * the strategy's events and passes the raw payload string on to it. The strategy's message and
 * connection events are re-raised from this service, so callers never touch the strategy directly.
 * StartPrepareCall must run first: StopPrepareCall, DeclineCallAsync, LeaveCall and SendMessage
 * use the stored strategy without checking it for null. The read-only properties reflect the most
 * recent payload.
 */
using Microsoft.Extensions.Logging;
using Component.AudioVideoCall.Core.Models;
using Component.Http.Services.Contracts;

namespace Component.AudioVideoCall.Services.VideoCall;

public sealed class AVCallService : IAVCallService, IDisposable
{
    private readonly ILogger<AVCallService> _avCallLogger;
    private readonly ISerializationService _serializationService;
    private readonly IVideoCallContext _videoCallContext;
    private IVideoCallStrategy _videoCallStrategy;
    private VoipPayload _voipPayload;

    /// <summary>
    /// Before any payload has been deserialized this yields CallOrigin.Unknown, CallType yields
    /// CallType.None, and the string properties yield null.
    /// </summary>
    public CallOrigin CallOrigin => _voipPayload is not null ? _voipPayload.Origin : CallOrigin.Unknown;

    public event EventHandler<MessageReceivedEventArgs> MessageReceived;

    public event EventHandler<CallConnectionState> ConnectionStateChanged;

    public string RequestId => _voipPayload?.RequestId;

    public string SessionContext => _voipPayload?.CorrelationContext;

    public string SessionId => _voipPayload?.SessionId; 

    public CallType CallType => _voipPayload is not null ? _voipPayload.CallType : CallType.None;

    /// <summary>
    /// Stays false until StartPrepareCall has assigned a strategy; after that it follows the
    /// strategy's own flag.
    /// </summary>
    public bool IsCallInProgress => _videoCallStrategy is not null && _videoCallStrategy.IsCallInProgress;

    public AVCallService(ILogger<AVCallService> AVCallLogger, IVideoCallContext videoCallContext,
        ISerializationService serializationService)
    {
        _avCallLogger = AVCallLogger;
        _videoCallContext = videoCallContext;
        _serializationService = serializationService;
    }

    public async Task StartPrepareCall(string payload)
    {
        _avCallLogger.LogInformation("Recieved VOIP Payload : " + payload);

        // Each call replaces the previous payload, so every property above switches to the new
        // call's values.
        _voipPayload = _serializationService.DeserializeJsonString<VoipPayload>(payload);

        // Must follow deserialization, because the context chooses the strategy from _voipPayload;
        // a rejected ConnexxVersion throws from here and the strategy is not started.
        InitializeService();

        await _videoCallStrategy.StartPrepareCall(payload);
    }

    private void InitializeService()
    {
        _avCallLogger.LogInformation("InitializeService Invoked. Setting the VideoCallStrategy");
        // The context also hands the payload to the returned strategy before giving it back.
        _videoCallStrategy = _videoCallContext.SetStrategy(_voipPayload);
        SubscribeToMessageReceived();
        // Removing before adding leaves exactly one handler when the context returns the same
        // strategy instance again.
        _videoCallStrategy.ConnectionStateChanged -= OnConnectionStateChanged;
        _videoCallStrategy.ConnectionStateChanged += OnConnectionStateChanged;
    }

    private void OnConnectionStateChanged(object sender, CallConnectionState callConnectionState)
    {
        // Re-raised with this service as sender, so subscribers never receive the strategy object.
        ConnectionStateChanged?.Invoke(this, callConnectionState);
    }

    private void SubscribeToMessageReceived()
    {
        _videoCallStrategy.MessageReceived += OnMessageRecieved;
    }

    private void UnSubscribeToMessageReceived()
    {
        _videoCallStrategy.MessageReceived -= OnMessageRecieved;
    }

    public void StopPrepareCall()
    {
        _avCallLogger.LogInformation("StopPrepareCall Invoked.");

        _videoCallStrategy.StopPrepareCall();

        UnSubscribeToMessageReceived();
    }

    private void OnMessageRecieved(object sender, MessageReceivedEventArgs args)
    {
        MessageReceived?.Invoke(this, args);
    }

    public Task DeclineCallAsync()
    {
        // Unsubscribing before declining means messages the strategy raises while declining are no
        // longer forwarded.
        UnSubscribeToMessageReceived();
        return _videoCallStrategy.DeclineCallAsync();
    }

    public void LeaveCall()
    {
        UnSubscribeToMessageReceived();
        _videoCallStrategy.LeaveCall();
    }

    public void SendMessage(string msgKey, string msgValue)
    {
        _videoCallStrategy.SendMessage(msgKey, msgValue);
    }

    private bool _isDisposed;
    public void Dispose()
    {
        if (!_isDisposed)
        {
            // The strategy is null if Dispose runs before any StartPrepareCall, so unsubscribing
            // is skipped then.
            if (_videoCallStrategy is not null)
                UnSubscribeToMessageReceived();
            // Drops every external MessageReceived subscriber; _isDisposed makes repeated Dispose
            // calls do nothing.
            MessageReceived = null;
            _isDisposed = true;
        }
    }
}
