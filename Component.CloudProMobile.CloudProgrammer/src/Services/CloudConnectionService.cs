/*
 * Bridges a cloud relay hub and the locally paired Bluetooth hearing aids during a remote fitting
 * session. A push payload must be stored with SetCloudProgrammerConfiguration before
 * RegisterAndConnectToHub, which checks it, builds the hub settings from it and starts the hub
 * client with the five message handlers. Every handler runs its work through ExecuteExclusive, so
 * only one hub message is processed at a time and any message arriving meanwhile is dropped, not
 * queued. The handled messages extend a countdown whose expiry stops the hub and the programming
 * services and raises RemoteFittingEnded. A confirmed session, set by a Yes answer, gates frame
 * requests and signals, and frames are sent to the chosen hearing aid with the reply returned to
 * the requester.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading.Tasks;
using Component.CloudProMobile.BleHearingAidAccess.Contracts;
using Component.CloudProMobile.BleHearingAidAccess.Exceptions;
using Component.CloudProMobile.CloudProgrammer.Models;
using Component.CloudProMobile.SignalRClient.Contracts;
using FitAppBaseShared.CloudPro;
using Microsoft.Extensions.Logging;
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;

namespace Component.CloudProMobile.CloudProgrammer.Services;

/// <summary>
/// This class implements the <see cref="ICloudConnectionService"/> Interface.
/// </summary>
public class CloudConnectionService : ICloudConnectionService
{
    /// <summary>
    /// Key for the structured log property that carries the type name of an exception caught while
    /// stopping the programming services.
    /// </summary>
    public const string ExceptionKey = "Handled Exception type";

    /// <summary>
    /// Raised with true when the session ends, either through a RemoteFittingEnded signal or
    /// through countdown expiry; handlers run synchronously on the thread that ends the session.
    /// </summary>
    public event EventHandler<bool>? RemoteFittingEnded;
    /// <summary>
    /// Set only when the local user answers Yes to a confirmation request, and never cleared here,
    /// so a later Yes replaces it; CheckForValidRequest drops frames and signals whose SessionId
    /// differs from it.
    /// </summary>
    public Guid? CurrentConfirmedSession { get; private set; }

    /// <summary>
    /// Sender id of the last accepted frame request; ExecuteSendFrameRequest addresses every answer
    /// and error reply to this field rather than to a parameter.
    /// </summary>
    private string? _connexxId;
    private readonly IBleHearingAidAccess _bleHearingAidAccess;
    private readonly ISignalRClient _signalRClient;
    /// <summary>
    /// Gate used by ExecuteExclusive; when Enter returns false, another handler holds it and the
    /// incoming message is dropped.
    /// </summary>
    private readonly ISemaphoreSlimWrapper _semaphoreSlimWrapper;
    /// <summary>
    /// Asks the local user to approve a session, given the requester name and a timeout; set at
    /// registration and dereferenced with ! when a confirmation request arrives, so registration
    /// must come first.
    /// </summary>
    private Func<string, int, Task<ConfirmationResult>>? _onCxxConfirmation;
    private readonly ILogger _logger;
    /// <summary>
    /// Options given at registration; OnConnectToHearingAidsReceived overwrites the retry count and
    /// Bluetooth timeout on this field, so later ConnectHi calls use the values from the last
    /// connect request.
    /// </summary>
    private CloudProgrammerOptions _options;
    /// <summary>
    /// Push payload; besides feeding the hub settings, its PatientId or ConnexxId addresses every
    /// outgoing Invoke, which is why those calls dereference it with !.
    /// </summary>
    private RemoteFittingRequest? _pushContent;
    private readonly IDelayedCallback _delayedCallback;

    /// <summary>
    /// MessageId of the last accepted frame request, starting as Guid.Empty; only the most recent
    /// id is kept, so ids A, B, A pass all three times while A, A drops the second.
    /// </summary>
    private Guid LastReceivedValidMessageId { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="CloudConnectionService"/> class.
    /// </summary>
    public CloudConnectionService(
        ILogger<CloudConnectionService> logger,
        IBleHearingAidAccess bleHearingAidAccess,
        IDelayedCallback delayedCallback,
        ISignalRClient signalRClient,
        ISemaphoreSlimWrapper semaphoreSlimWrapper)
    {
        _logger = logger;
        _bleHearingAidAccess = bleHearingAidAccess;
        _delayedCallback = delayedCallback;
        _signalRClient = signalRClient;
        _semaphoreSlimWrapper = semaphoreSlimWrapper;

        // Registered once here; because each handled message calls ExtendCountdown, this fires
        // only after no message has been processed for the countdown period, then tears down the
        // hub, the hearing aids and the session.
        _delayedCallback.SetCallback(() =>
        {
            LogAndPopulate(LogLevel.Error, $"disconnect countdown expired! Stopping hub connection...");
            _signalRClient.Stop();
            LogAndPopulate(LogLevel.Error, $"disconnect countdown expired! Stopping hearing systems programming service...");
            StopHearingSystemsProgrammingService();
            EndRemoteFittingSession();
        });
    }

    /// <summary>
    /// Throws unless a payload is stored and reports itself valid, so hub settings are never built
    /// from a missing payload.
    /// </summary>
    private void SanityCheck()
    {
        if (_pushContent != null && _pushContent.IsValid())
        {
            return;
        }

        LogAndPopulate(LogLevel.Error, "Sanity check failed - no push content present");
        throw new Exception("Sanity check failed - no push content present");
    }

    /// <summary>
    /// Stores the options and confirmation callback, then starts the hub client with settings taken
    /// from both the options and the push payload, and returns the client's start result.
    /// </summary>
    public async Task<bool> RegisterAndConnectToHub(
        CloudProgrammerOptions options,
        Func<string, int, Task<ConfirmationResult>> onCxxConfirmationRequest)
    {
        LogAndPopulate(LogLevel.Information, "START");

        // Runs before any field is assigned, so a failing check leaves the previous options and
        // callback untouched.
        SanityCheck();

        _options = options;
        _onCxxConfirmation = onCxxConfirmationRequest;

        // Timeouts and auto-reconnect come from the options; endpoint, token, identities and trace
        // headers come from the push payload.
        var settings = new SignalRClientSettings
        {
            AutoReconnectEnbaled = _options.SignalRAutoReconnectEnabled,
            ConnectionToken = _pushContent!.ChannelToken,
            HcpConnexxId = _pushContent.ConnexxId,
            PatientAppId = _pushContent.PatientId,
            RequestId = _pushContent.RequestId,
            CorrelationContext = _pushContent.CorrelationContext,
            TraceParent = _pushContent.TraceParent,
            TraceState = _pushContent.TraceState,
            HubName = _pushContent.HubName,
            SignalRHubConnectionTimeout = _options.SignalRHubConnectionTimeout,
            SignalRReconnectTimeout = _options.SignalRReconnectTimeout,
            HubConnectionDeadlockErrorTimeout = _options.HubConnectionDeadlockErrorTimeout,
            Url = _pushContent.RelayUrl
        };

        // SubscribeToHubMessages is passed as a delegate, so the hub client decides when the
        // handlers are registered; the boolean result is logged and returned unchanged.
        var result = await _signalRClient.Start(settings, SubscribeToHubMessages);

        LogAndPopulate(LogLevel.Information, "END", new Dictionary<string, string>
        {
            {"Result", result.ToString()}
        });
        return result;
    }

    /// <summary>
    /// Releases hearing aid access before stopping the hub; the confirmed session, payload and
    /// options stay as they are.
    /// </summary>
    public async Task Cleanup()
    {
        LogAndPopulate(LogLevel.Information, "START");

        _bleHearingAidAccess.Cleanup();

        await _signalRClient.Stop();

        LogAndPopulate(LogLevel.Information, "END");
    }

    /// <summary>
    /// Accepts null; a null or invalid payload is rejected later by SanityCheck at registration,
    /// not here.
    /// </summary>
    public void SetCloudProgrammerConfiguration(RemoteFittingRequest? content)
    {
        _pushContent = content;
        LogAndPopulate(LogLevel.Information,
            $"Received push content SignalR Endpoint: {_pushContent?.RelayUrl}",
            new Dictionary<string, string> { { "SignalR Endpoint", _pushContent?.RelayUrl! } });
    }

    /// <summary>
    /// Each hub method name is bound to a handler taking the sender id and a typed DTO; the names
    /// must match the ones the hub invokes.
    /// </summary>
    private void SubscribeToHubMessages()
    {
        _signalRClient.RegisterOnHubInvokation<string, IICSendFrameRequestDto>("IICSendFrameReceived", OnIicSendFrameReceived);
        _signalRClient.RegisterOnHubInvokation<string, ConfirmationRequestDto>("ConfirmationRequestReceived", OnConfirmationRequestReceived);
        _signalRClient.RegisterOnHubInvokation<string, PingMessageDto>("PingAnswerReceived", OnPingAnswerReceived);
        _signalRClient.RegisterOnHubInvokation<string, CloudProSignalDto>("SignalReceived", OnSignalReceived);
        _signalRClient.RegisterOnHubInvokation<string, ConnectToHearingAidsRequestDto>("ConnectToHearingAidsReceived", OnConnectToHearingAidsReceived);
    }

    /// <summary>
    /// Copies session and message ids from the request so the requester can match the error reply,
    /// and sends it under the hub method name "ConnectToHearingAidsAnswer" whatever answer type is
    /// passed.
    /// </summary>
    private void SendDtoNotSupportedAnswer(CloudBaseDto answer, CloudBaseDto requestDto, string sender)
    {
        answer.SessionId = requestDto.SessionId;
        answer.MessageId = requestDto.MessageId;
        answer.ErrorCode = CloudProErrorCode.DtoVersionNotSupported;
        _signalRClient.Invoke("ConnectToHearingAidsAnswer", sender, _pushContent!.PatientId, answer);
    }

    /// <summary>
    /// Unlike the handlers, which reply to the sender and PatientId, this addresses the payload's
    /// ConnexxId and ConnexxPatientId, and it does not go through ExecuteExclusive.
    /// </summary>
    public void SendRemoteFittingRequestAcknowledgement(CloudProSignal cloudProSignal)
    {
        LogAndPopulate(LogLevel.Information, $"{nameof(CloudProSignal)} {cloudProSignal} Send - Started");

        var signalDto = new CloudProSignalDto { SignalToExecute = cloudProSignal };
        _signalRClient.Invoke("SendSignal", _pushContent!.ConnexxId, _pushContent.ConnexxPatientId, signalDto);

        LogAndPopulate(LogLevel.Information, $"{nameof(CloudProSignal)} {cloudProSignal} Send - Completed");
    }

    /// <summary>
    /// Forwards one I2C frame to a hearing aid. Unsupported versions get an error reply, while
    /// unconfirmed sessions and repeated message ids are dropped with no reply.
    /// </summary>
    private async void OnIicSendFrameReceived(string sender, IICSendFrameRequestDto requestDto)
    {
        LogAndPopulate(LogLevel.Information, "START", new Dictionary<string, string>
        {
            {nameof(requestDto.MessageId), requestDto.MessageId.ToString()},
            {nameof(requestDto.Side), requestDto.Side.ToString()}
        });

        await ExecuteExclusive(async () =>
        {
            // Extended before validation, so even rejected messages keep the session alive.
            _delayedCallback.ExtendCountdown();

            if (!IsDtoVersionSupported(requestDto))
            {
                SendDtoNotSupportedAnswer(new IICSendFrameRequestAnswerDto(), requestDto, sender);
                return;
            }

            if (!CheckForValidRequest(requestDto))
            {
                return;
            }

            // BitConverter.ToString gives hyphen-separated hex for the log, e.g. bytes 0x0A, 0xFF
            // become "0A-FF".
            var requestData = BitConverter.ToString(requestDto.RequestData);
            LogAndPopulate(LogLevel.Information, $"IIC Data received: {requestData} Side: {requestDto.Side}");

            // Must be stored before ExecuteSendFrameRequest, which sends its reply to this field.
            _connexxId = sender;
            await ExecuteSendFrameRequest(requestDto);
        }, requestDto);

        LogAndPopulate(LogLevel.Information, "END");
    }

    /// <summary>
    /// Acknowledges the request, asks the local user through the registered callback and sends the
    /// result back; only a Yes makes the session confirmed.
    /// </summary>
    private async void OnConfirmationRequestReceived(string sender, ConfirmationRequestDto requestDto)
    {
        LogAndPopulate(LogLevel.Information, "START", new Dictionary<string, string>
        {
            {nameof(requestDto.MessageId), requestDto.MessageId.ToString()},
            {nameof(requestDto.HcpName), requestDto.HcpName}
        });
        await ExecuteExclusive(async () =>
        {
            _delayedCallback.ExtendCountdown();

            if (!IsDtoVersionSupported(requestDto))
            {
                SendDtoNotSupportedAnswer(new ConfirmationRequestAnswerDto(), requestDto, sender);
                return;
            }

            // The acknowledgement goes out before the user is prompted, so the requester learns of
            // receipt while the decision is pending.
            _signalRClient.Invoke("AckMessage", sender, _pushContent!.PatientId, new AckMessageDto
            {
                SessionId = requestDto.SessionId, MessageId = requestDto.MessageId
            });

            // The semaphore stays held while awaiting the user, so every hub message arriving
            // during the prompt is dropped.
            var confirmationResult = await _onCxxConfirmation!.Invoke(requestDto.HcpName, requestDto.Timeout);
            // Any answer other than Yes leaves CurrentConfirmedSession unchanged but is still
            // forwarded to the requester.
            if (ConfirmationResult.Yes == confirmationResult)
            {
                CurrentConfirmedSession = requestDto.SessionId;
                LogAndPopulate(LogLevel.Information, "answer: yes");
            }

            _signalRClient.Invoke("ConfirmationRequestAnswer", sender, _pushContent!.PatientId, new ConfirmationRequestAnswerDto
            {
                SessionId = requestDto.SessionId, MessageId = requestDto.MessageId, Result = confirmationResult
            });
        }, requestDto);

        LogAndPopulate(LogLevel.Information, "END");
    }

    /// <summary>
    /// Runs func only if the gate can be entered; otherwise the message is logged and discarded.
    /// Release sits in finally, so an exception from func frees the gate before it propagates to
    /// the handler.
    /// </summary>
    private async Task ExecuteExclusive(Func<Task> func, CloudBaseDto dto)
    {
        var entered = _semaphoreSlimWrapper.Enter();
        if (!entered)
        {
            LogAndPopulate(LogLevel.Information, $"{nameof(CloudConnectionService)} already in use. Dropping method call", new Dictionary<string, string>
            {
                {nameof(dto.MessageId), dto.MessageId.ToString()},
                {nameof(dto.DtoType), dto.GetType().ToString()}
            });
            return;
        }

        try
        {
            LogAndPopulate(LogLevel.Information, $"Acquired semaphore");
            await func();
        }
        finally
        {
            _semaphoreSlimWrapper.Release();
            LogAndPopulate(LogLevel.Information, $"Released semaphore");
        }
    }

    /// <summary>
    /// Echoes the received DTO back unchanged under "Ping"; there is no version or session check,
    /// so pings keep the countdown alive even before confirmation.
    /// </summary>
    private async void OnPingAnswerReceived(string sender, PingMessageDto dto)
    {
        LogAndPopulate(LogLevel.Information, "START", new Dictionary<string, string>
        {
            {nameof(dto.MessageId), dto.MessageId.ToString()}
        });

        await ExecuteExclusive(() =>
        {
            _delayedCallback.ExtendCountdown();

            LogAndPopulate(LogLevel.Information, $"Ping received from {sender}");
            _signalRClient.Invoke("Ping", sender, _pushContent!.PatientId, dto);

            return Task.CompletedTask;
        }, dto);

        LogAndPopulate(LogLevel.Information, "END");
    }

    /// <summary>
    /// Handles control signals: reconnecting the hearing aids, answered with an acknowledgement,
    /// and ending the session, which sends no reply.
    /// </summary>
    private async void OnSignalReceived(string sender, CloudProSignalDto signal)
    {
        LogAndPopulate(LogLevel.Information, "START", new Dictionary<string, string>
        {
            { nameof(signal.MessageId), signal.MessageId.ToString() },
            { nameof(signal.SignalToExecute), signal.SignalToExecute.ToString() }
        });

        await ExecuteExclusive(async () =>
        {
            _delayedCallback.ExtendCountdown();

            LogAndPopulate(LogLevel.Information, "START", new Dictionary<string, string> { { "Signal", $"{signal.SignalToExecute}" } });
            if (!IsDtoVersionSupported(signal))
            {
                SendDtoNotSupportedAnswer(new AckMessageDto(), signal, sender);
                return;
            }

            // With no confirmed session, CheckForValidRequest below would reject this signal, so
            // the session is ended here first; with a confirmed session it is ended by the switch
            // only if the session ids match.
            if (signal.SignalToExecute == CloudProSignal.RemoteFittingEnded)
            {
                if (CurrentConfirmedSession == null)
                {
                    LogAndPopulate(LogLevel.Information, "End Fitting Session called, CurrentConfirmedSession value: Null");
                    StopHearingSystemsProgrammingService();
                    EndRemoteFittingSession();
                    LogAndPopulate(LogLevel.Information, "End Fitting Session Completed, CurrentConfirmedSession value: Null");
                }
            }

            // Signals from an unconfirmed or different session stop here with no reply.
            if (!CheckForValidRequest(signal))
            {
                return;
            }

            var messageToExecute = signal.SignalToExecute;

            // The acknowledgement echoes the request's ids; an error code is added only if
            // reconnection fails.
            var returnDto = new AckMessageDto
            {
                SessionId = signal.SessionId,
                MessageId = signal.MessageId
            };

            switch (messageToExecute)
            {
                case CloudProSignal.ReconnectionRequest:
                    try
                    {
                        LogAndPopulate(LogLevel.Information, "ReestablishConnection called");
                        // Only CloudProException is turned into an error acknowledgement; other
                        // exceptions leave this lambda, skip the acknowledgement and pass through
                        // ExecuteExclusive after the gate is released.
                        await ConnectBleHearingAids();
                    }
                    catch (CloudProException ex)
                    {
                        LogAndPopulate(LogLevel.Error, $"Something went wrong! Exception: {ex}");
                        returnDto.ErrorCode = CloudProErrorCode.BleReconnectionFailed;
                        returnDto.ErrorText = "Could not reestablish ble connection";
                    }

                    _signalRClient.Invoke("AckMessage", sender, _pushContent!.PatientId, returnDto);
                    break;
                // Programming services are stopped before subscribers are told the session ended.
                case CloudProSignal.RemoteFittingEnded:
                    StopHearingSystemsProgrammingService();
                    EndRemoteFittingSession();
                    break;
                default:
                    // An unknown signal is logged and ignored, since an exception here would escape
                    // an async void handler.
                    LogAndPopulate(LogLevel.Error, "Signal not defined", new Dictionary<string, string> { { "Signal", $"{messageToExecute}" } });
                    break;
            }
        }, signal);

        LogAndPopulate(LogLevel.Information, "END");
    }

    /// <summary>
    /// Always passes true as the event argument.
    /// </summary>
    private void EndRemoteFittingSession()
    {
        RemoteFittingEnded?.Invoke(this, true);
    }

    /// <summary>
    /// Both sides share one try block, so if stopping the left side throws, the right side is not
    /// stopped; the exception is logged and not rethrown, so teardown continues.
    /// </summary>
    private void StopHearingSystemsProgrammingService()
    {
        try
        {
            _bleHearingAidAccess.Left?.StopProgrammingService();
            _bleHearingAidAccess.Right?.StopProgrammingService();
        }
        catch (Exception ex)
        {
            LogAndPopulate(LogLevel.Error, $"Exception when calling stop programming mode. Exception: {ex}",
                new Dictionary<string, string>
                {
                    {ExceptionKey, ex.GetType().ToString()}
                });
        }
    }

    /// <summary>
    /// Applies the requested retry count and timeout, connects both hearing aids and replies with
    /// per-side connection state and any error code.
    /// </summary>
    private async void OnConnectToHearingAidsReceived(string sender, ConnectToHearingAidsRequestDto connectToHearingAidsRequestDto)
    {
        LogAndPopulate(LogLevel.Information, "START", new Dictionary<string, string>
        {
            {nameof(connectToHearingAidsRequestDto.MessageId), connectToHearingAidsRequestDto.MessageId.ToString()}
        });

        await ExecuteExclusive(async () =>
        {
            LogAndPopulate(LogLevel.Information, "START", new Dictionary<string, string>
            {
                {"Retries", connectToHearingAidsRequestDto.ConnectionRetries.ToString()},
                {"Timeout", connectToHearingAidsRequestDto.ConnectionTimeout.ToString()}
            });

            _delayedCallback.ExtendCountdown();

            // Exits before the options are changed, so an unsupported version leaves retry and
            // timeout settings as they were.
            if (!IsDtoVersionSupported(connectToHearingAidsRequestDto))
            {
                SendDtoNotSupportedAnswer(new ConnectToHearingAidsRequestAnswerDto(), connectToHearingAidsRequestDto, sender);
                return;
            }

            // Written into the shared options before connecting, so ConnectHi uses them now and in
            // later reconnection signals too.
            _options.HearingAidConnectAndInitRetryCount = connectToHearingAidsRequestDto.ConnectionRetries;
            _options.BluetoothConnectionTimeout = connectToHearingAidsRequestDto.ConnectionTimeout;
            var answerDto = new ConnectToHearingAidsRequestAnswerDto()
            {
                SessionId = connectToHearingAidsRequestDto.SessionId,
                MessageId = connectToHearingAidsRequestDto.MessageId
            };

            // A CloudProException sets the reply's error code; any other exception is only logged
            // and leaves the code as NoError, so the reply then reports failure only through the
            // connection flags.
            try
            {
                await ConnectBleHearingAids();
            }
            catch (CloudProException ex)
            {
                LogAndPopulate(LogLevel.Error, $"Something went wrong! Exception: {ex}");
                answerDto.ErrorCode = ex.ErrorCode;
            }
            catch (Exception ex)
            {
                LogAndPopulate(LogLevel.Error, $"Something went wrong! Base Exception: {ex}");
            }

            // Read after the attempt whatever its outcome; an absent side counts as false, so a
            // monaural setup reports the missing side as not connected.
            answerDto.LeftHiConnected = _bleHearingAidAccess.Left?.IsConnected == true;
            answerDto.RightHiConnected = _bleHearingAidAccess.Right?.IsConnected == true;

            // For example, a BleConnectionFailed on the right side gives ErrorText set,
            // RightHiConnected false and, since the left side was never tried, whatever state the
            // left side already had.
            if (answerDto.ErrorCode != CloudProErrorCode.NoError)
            {
                answerDto.ErrorText = "Error while connecting to HIs";
                var message = $"From ConnectToHearingAidsReceived"
                                + $"\rError will be transfered to cxx"
                                + $"\rErrorCode: {answerDto.ErrorCode}"
                                + $"\rLeftHiConnected: {answerDto.LeftHiConnected}"
                                + $"\rRightHiConnected: {answerDto.RightHiConnected}\r";
                LogAndPopulate(LogLevel.Information, message, new Dictionary<string, string>
                {
                    { "LeftConnected", _bleHearingAidAccess.Left?.IsConnected.ToString() ?? "null" },
                    { "RightConnected", _bleHearingAidAccess.Right?.IsConnected.ToString() ?? "null" }
                });
            }

            _signalRClient.Invoke("ConnectToHearingAidsAnswer", sender, _pushContent!.PatientId, answerDto);
        }, connectToHearingAidsRequestDto);

        LogAndPopulate(LogLevel.Information, "END");
    }

    /// <summary>
    /// Rejects requests whose session is not the confirmed one; only frame requests are also
    /// checked for a repeated MessageId, and accepting one records its id.
    /// </summary>
    private bool CheckForValidRequest(CloudBaseDto requestDto)
    {
        if (!CheckIfSessionIsConfirmed(requestDto.SessionId))
        {
            LogAndPopulate(LogLevel.Information, "Request ignored. No confirmed session");
            return false; // Drop request if there's no confirmed session
        }

        if (requestDto is IICSendFrameRequestDto)
        {
            if (requestDto.MessageId == LastReceivedValidMessageId)
            {
                LogAndPopulate(LogLevel.Information, "Request ignored. Request with same MessageId already received");
                return false; // Drop request if it has already been received/executed once. We don't need to respond to request to often
            }

            LastReceivedValidMessageId = requestDto.MessageId;
        }

        return true;
    }

    /// <summary>
    /// Requires exact equality with the single supported version, so both older and newer DTOs are
    /// rejected.
    /// </summary>
    private bool IsDtoVersionSupported(CloudBaseDto requestDto)
    {
        if (requestDto.Version != SupportedEnvironmentVersions.BackendDtoVersion)
        {
            LogAndPopulate(LogLevel.Error, $"Request DTO Version '{requestDto.Version}' is not supported. This version of the CloudProgrammer supports only '{SupportedEnvironmentVersions.BackendDtoVersion}'");
            return false; // Drop request if dto version not supported
        }

        return true;
    }

    /// <summary>
    /// Sends the request bytes to the selected side and replies with answer bytes, a plain
    /// acknowledgement or an error reply; every exception is caught, so nothing reaches the async
    /// void caller.
    /// </summary>
    private async Task ExecuteSendFrameRequest(IICSendFrameRequestDto requestDto)
    {
        var sessionGuid = requestDto.SessionId;
        // Initialised so the CloudProException handler can tag a side even if the failure comes
        // before the request's side is read.
        var side = Side.Left;

        try
        {
            // Sized from the request so I2CSendFrame can fill it; a negative length throws before
            // any send and ends in the general catch, which sends no reply.
            var answer = new byte[requestDto.ExpectedAnswerLength];

            side = requestDto.Side;
            // Any side value other than Right selects the left hearing aid.
            var hearingAid = side == Side.Right ? _bleHearingAidAccess.Right : _bleHearingAidAccess.Left;

            if (hearingAid == null || hearingAid.IsConnected == false)
            {
                throw new CloudProException(CloudProErrorCode.BleTransmissionFailed, $"HearingAid ({requestDto.Side}) not connected", null);
            }

            await hearingAid.I2CSendFrame(requestDto.RequestData, answer, requestDto.BleTransceiveTimeoutMs);

            // For example, ExpectedAnswerLength 4 returns the four filled bytes in an answer DTO,
            // while 0 sends only an AckMessage.
            if (answer.Length != 0)
            {
                LogAndPopulate(LogLevel.Information, $"IIC Data answer: {BitConverter.ToString(answer)}, Side: {requestDto.Side}");

                _signalRClient.Invoke("IICSendFrameAnswer", _connexxId!, _pushContent!.PatientId,
                    new IICSendFrameRequestAnswerDto { SessionId = sessionGuid, MessageId = requestDto.MessageId, AnswerData = answer });
            }
            else
            {
                _signalRClient.Invoke("AckMessage", _connexxId!, _pushContent!.PatientId,
                    new AckMessageDto { SessionId = requestDto.SessionId, MessageId = requestDto.MessageId });
            }
        }
        catch (TaltalinProgrammingServiceException ex)
        {
            // Programming-service errors are answered with empty data, the exception's error code
            // and text that includes the session id.
            LogAndPopulate(LogLevel.Error, $"Error while executing msg of queue. Exception: {ex}");

            _signalRClient.Invoke("IICSendFrameAnswer", _connexxId!, _pushContent!.PatientId,
                new IICSendFrameRequestAnswerDto
                {
                    SessionId = sessionGuid,
                    MessageId = requestDto.MessageId,
                    AnswerData = Array.Empty<byte>(),
                    ErrorCode = ex.ErrorCode,
                    ErrorText = $"{ex}. Session: {sessionGuid}"
                });
        }
        catch (CloudProException ex)
        {
            LogAndPopulate(LogLevel.Error, $"Error while executing msg of queue. Exception: {ex}");
            // Stamps the side on the exception before it is formatted into ErrorText.
            ex.Side = side;
            _signalRClient.Invoke("IICSendFrameAnswer", _connexxId!, _pushContent!.PatientId,
                new IICSendFrameRequestAnswerDto
                {
                    SessionId = sessionGuid,
                    MessageId = requestDto.MessageId,
                    AnswerData = Array.Empty<byte>(),
                    ErrorCode = ex.ErrorCode,
                    ErrorText = $"{ex}. Session: {sessionGuid}"
                });
        }
        catch (Exception ex)
        {
            // Unexpected exceptions are logged only; the requester receives no reply for this
            // message.
            LogAndPopulate(LogLevel.Error, $"Error while executing msg of queue. Exception: {ex}");
        }
    }

    /// <summary>
    /// False when no session is confirmed, so every gated request is rejected until a Yes answer
    /// arrives.
    /// </summary>
    private bool CheckIfSessionIsConfirmed(Guid requestSession)
    {
        return CurrentConfirmedSession.HasValue && requestSession.Equals(CurrentConfirmedSession.Value);
    }

    /// <summary>
    /// Checks adapter and pairing first, then connects right before left; a failure on the right
    /// side means the left side is not attempted.
    /// </summary>
    private async Task ConnectBleHearingAids()
    {
        await CheckIfBleAdapterAvailableAndThrowIfNecessary();
        CheckIfHearingAidsNotPairedAndThrowsIfNecessary();

        try
        {
            await ConnectHi(_bleHearingAidAccess.Right);
            await ConnectHi(_bleHearingAidAccess.Left);
        }
        catch (BleHearingAidException ex)
        {
            LogAndPopulate(LogLevel.Error, $"Something went wrong! BleHearingAidId: {ex.BleHearingAidId} Exception: {ex}");
            // Not-paired and not-supported errors are replaced by a CloudProException thrown from
            // the helper; for other subtypes the helper returns and the original exception is
            // rethrown.
            HandleBleHearingAidException(ex);
            throw;
        }
    }

    /// <summary>
    /// Logs each side's presence and bond state, then throws BleHearingAidNotPaired if any
    /// configured side is missing or still bonding.
    /// </summary>
    private void CheckIfHearingAidsNotPairedAndThrowsIfNecessary()
    {
        var bleHearingAidInformation = $"RightPresent:{_bleHearingAidAccess.Right != null};{nameof(IBleHearingAid.BondState)}:{_bleHearingAidAccess.Right?.BondState};"
                             + $"LeftPresent:{_bleHearingAidAccess.Left != null};{nameof(IBleHearingAid.BondState)}:{_bleHearingAidAccess.Left?.BondState}";
        LogAndPopulate(LogLevel.Information, bleHearingAidInformation);

        // For example, a binaural setup with the left aid in the Bonding state throws; only the
        // Bonding state counts here, other bond states pass the check.
        if ((_bleHearingAidAccess.IsMonauralRight && (_bleHearingAidAccess.Right == null || _bleHearingAidAccess.Right.BondState == RENBEVIA.Foundation.Bluetooth.Abstractions.Models.BondState.Bonding))
            || (_bleHearingAidAccess.IsMonauralLeft && (_bleHearingAidAccess.Left == null || _bleHearingAidAccess.Left.BondState == RENBEVIA.Foundation.Bluetooth.Abstractions.Models.BondState.Bonding))
            || (_bleHearingAidAccess.IsBinaural && (_bleHearingAidAccess.Left == null || _bleHearingAidAccess.Right == null || _bleHearingAidAccess.Left.BondState == RENBEVIA.Foundation.Bluetooth.Abstractions.Models.BondState.Bonding || _bleHearingAidAccess.Right.BondState == RENBEVIA.Foundation.Bluetooth.Abstractions.Models.BondState.Bonding)))
        {
            throw new CloudProException(CloudProErrorCode.BleHearingAidNotPaired);
        }
    }

    /// <summary>
    /// Throws BleNotSupportedOrDisabled if Bluetooth is unavailable or switched off; both values
    /// are logged first so the log shows which condition failed.
    /// </summary>
    private async Task CheckIfBleAdapterAvailableAndThrowIfNecessary()
    {
        var isBluetoothAvailable = _bleHearingAidAccess.IsBluetoothAvailable;
        var isBluetoothOn = await _bleHearingAidAccess.IsBluetoothOn();
        var bleAdapterInformation = $"{nameof(IBleHearingAidAccess.IsBluetoothAvailable)}:{isBluetoothAvailable};{nameof(IBleHearingAidAccess.IsBluetoothOn)}:{isBluetoothOn}";
        LogAndPopulate(LogLevel.Information, bleAdapterInformation);

        if (!isBluetoothAvailable || !isBluetoothOn)
        {
            throw new CloudProException(CloudProErrorCode.BleNotSupportedOrDisabled);
        }
    }

    /// <summary>
    /// Throws a CloudProException only for the two mapped subtypes and otherwise returns normally.
    /// </summary>
    private static void HandleBleHearingAidException(BleHearingAidException ex)
    {
        if (ex is BleHearingAidNotPairedException)
        {
            throw new CloudProException(CloudProErrorCode.BleHearingAidNotPaired);
        }

        if (ex is BleHearingAidNotSupportedException)
        {
            throw new CloudProException(CloudProErrorCode.BleHearingAidNotSupported);
        }
    }

    /// <summary>
    /// A null side is skipped silently, which lets monaural setups connect only the present aid.
    /// </summary>
    private async Task ConnectHi(IBleHearingAid? bleHearingAid)
    {
        if (bleHearingAid == null)
        {
            return;
        }

        // Uses the current options, so values written by a connect request apply here; a false
        // result becomes BleConnectionFailed.
        var connectResult = await bleHearingAid.Connect(_options.BluetoothConnectionTimeout, _options.HearingAidConnectAndInitRetryCount);
        if (!connectResult)
        {
            throw new CloudProException(CloudProErrorCode.BleConnectionFailed);
        }
    }

    /// <summary>
    /// CallerMemberName records the calling member, and inside lambdas this is the enclosing
    /// handler's name; properties are serialised to one JSON string, e.g. {"Result":"True"}, or
    /// logged as null when absent.
    /// </summary>
    private void LogAndPopulate(LogLevel logLevel, string message, IDictionary<string, string>? properties = null,
        [CallerMemberName] string? caller = null)
    {
        _logger.Log(logLevel, "Caller: {Caller}; Message: {Message}; Properties: {Properties}",
            caller, message, properties == null ? null : JsonSerializer.Serialize(properties));
    }
}
