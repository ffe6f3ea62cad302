using System.Text.Json.Nodes;
using Component.CloudProMobile.BleHearingAidAccess.Contracts;
using Component.CloudProMobile.CloudProgrammer.Contracts;
using Component.CloudProMobile.CloudProgrammer.Services;
using Component.CloudProMobile.CloudProgrammer.Tests.App;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidSimulation.Extensions;
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;
using DRALADEX.Host;
using DRALADEX.Maui.Tests;
using FitAppBaseShared.CloudPro;
using RENBEVIA.Foundation.Bluetooth;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using ChatLocalizationKeys = Component.Telecare.Chat.LocalizationKeys;

namespace Component.CloudProMobile.CloudProgrammer.Tests;

/// <summary>
/// The professional's remote fitting session in the started app, over the backend stand-in's CloudPro
/// relay, with the started app's fake hearing aids: the app's remote fitting service sets it up and
/// asks the wearer in the app's dialog; the cloud programmer answers the professional's messages.
/// </summary>
[Collection(nameof(StartedApp))]
public class CloudProgrammerTests(StartedApp app)
{
    private static T Resolve<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    /// <summary>
    /// Runs the work in a session the professional opened and the app's remote fitting service set
    /// up, which is stopped after the work.
    /// </summary>
    private async Task InSessionAsync(Func<RelaySession, Task> work)
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var session = await RelaySession.OpenAsync();
        try
        {
            await Resolve<IRemoteFittingService>().StartRemoteFitting(session.Request);
            await session.WaitForCallAsync("RegisterClientWithNotification");
            await work(session);
        }
        finally
        {
            await Resolve<ICloudProgrammerService>().StopProgrammerService();
        }
    }

    /// <summary>
    /// The app's answer with the method and count, sent to the professional for the patient.
    /// </summary>
    private static async Task<JsonNode> AnswerAsync(RelaySession session, string method, int count = 1)
    {
        var call = await session.WaitForCallAsync(method, count);
        Assert.Equal((RelaySession.Hcp, RelaySession.Patient), ((string)call[0], (string)call[1]));
        return call[2];
    }

    private static CloudProErrorCode ErrorCode(JsonNode answer) => (CloudProErrorCode)(int)answer["ErrorCode"];

    /// <summary>
    /// The professional asks to fit, and the wearer's answer (the dialog's accept unless given) comes back.
    /// </summary>
    private static async Task<Guid> ConfirmAsync(RelaySession session, int answers = 1)
    {
        var sessionId = Guid.NewGuid();
        Assert.True(await session.SendAsync("ConfirmationRequestReceived", new ConfirmationRequestDto { SessionId = sessionId, MessageId = Guid.NewGuid(), HcpName = "Dr. Berg", Timeout = 30 }));
        await AnswerAsync(session, "ConfirmationRequestAnswer", answers);
        return sessionId;
    }

    private static IICSendFrameRequestDto Frame(Guid sessionId, Guid messageId, int answerLength = 2) => new()
    {
        SessionId = sessionId, MessageId = messageId, Side = Side.Right, RequestData = new byte[] { 0x10, 0x20 }, ExpectedAnswerLength = answerLength, BleTransceiveTimeoutMs = 1000,
    };

    [Fact]
    public async Task SetupCloudConnection_WithoutRequestOrConfirmation_IsFalse_AndABlankChannelTokenIsRefused()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var programmer = Resolve<ICloudProgrammerService>();
        var session = await RelaySession.OpenAsync();
        var request = session.Request;
        var token = request.ChannelToken;
        try
        {
            Assert.False(await programmer.SetupCloudConnectionAsync(null, (_, _) => Task.FromResult(ConfirmationResult.Yes)));
            Assert.False(await programmer.SetupCloudConnectionAsync(request, null));
            request.ChannelToken = " ";
            await Assert.ThrowsAsync<Exception>(() => programmer.SetupCloudConnectionAsync(request, (_, _) => Task.FromResult(ConfirmationResult.Yes)));
        }
        finally
        {
            request.ChannelToken = token;
            await programmer.StopProgrammerService();
        }

        Assert.Empty(await session.CallsAsync("RegisterClientWithNotification"));
    }

    [Fact]
    public Task ConfirmationRequest_IsAcknowledged_AndAnsweredNoInTheDialog_DoesNotConfirmTheSession() => InSessionAsync(async session =>
    {
        var request = new ConfirmationRequestDto { SessionId = Guid.NewGuid(), MessageId = Guid.NewGuid(), HcpName = "Dr. Berg", Timeout = 30 };
        HostAlerts.Answer(Resolve<ILocalizationService>().GetLocalizedString(ChatLocalizationKeys.No));

        Assert.True(await session.SendAsync("ConfirmationRequestReceived", request));

        var answer = await AnswerAsync(session, "ConfirmationRequestAnswer");
        Assert.Equal(request.MessageId.ToString(), (string)(await AnswerAsync(session, "AckMessage"))["MessageId"]);
        Assert.Equal(((int)ConfirmationResult.No, request.MessageId.ToString()), ((int)answer["Result"], (string)answer["MessageId"]));
        Assert.NotEqual(request.SessionId, Resolve<ICloudConnectionService>().CurrentConfirmedSession);
    });

    [Fact]
    public Task IicFrame_OfTheConfirmedSession_IsSentToTheHearingAid_OncePerMessage() => InSessionAsync(async session =>
    {
        var sessionId = await ConfirmAsync(session);
        Assert.Equal(sessionId, Resolve<ICloudConnectionService>().CurrentConfirmedSession);
        var messageId = Guid.NewGuid();

        await session.SendAsync("IICSendFrameReceived", Frame(sessionId, messageId));
        var answer = await AnswerAsync(session, "IICSendFrameAnswer");
        await session.SendAsync("IICSendFrameReceived", Frame(sessionId, messageId));
        await session.SendAsync("IICSendFrameReceived", Frame(Guid.NewGuid(), Guid.NewGuid()));
        await session.SendAsync("IICSendFrameReceived", Frame(sessionId, Guid.NewGuid(), answerLength: 0));
        var acknowledged = await AnswerAsync(session, "AckMessage", count: 2);

        Assert.Equal((messageId.ToString(), CloudProErrorCode.NoError), ((string)answer["MessageId"], ErrorCode(answer)));
        Assert.Single(await session.CallsAsync("IICSendFrameAnswer"));
        Assert.Equal(sessionId.ToString(), (string)acknowledged["SessionId"]);
    });

    [Fact]
    public Task IicFrame_ForADisconnectedHearingAid_OrInAnUnsupportedVersion_IsAnsweredWithAnError() => InSessionAsync(async session =>
    {
        var sessionId = await ConfirmAsync(session);
        var deviceState = (FakeDeviceStateExtension)Resolve<IBleHearingSystemProvider>().BleHearingSystem.DeviceState();
        deviceState.SetConnectionStatus(ReceiverSide.Right, ConnectionStatus.Disconnected);
        try
        {
            await session.SendAsync("IICSendFrameReceived", Frame(sessionId, Guid.NewGuid()));
            var notConnected = await AnswerAsync(session, "IICSendFrameAnswer");
            var newerFrame = Frame(sessionId, Guid.NewGuid());
            newerFrame.Version = 2;
            await session.SendAsync("IICSendFrameReceived", newerFrame);
            var unsupported = await AnswerAsync(session, "ConnectToHearingAidsAnswer");

            Assert.Equal((CloudProErrorCode.BleTransmissionFailed, ""), (ErrorCode(notConnected), (string)notConnected["AnswerData"]));
            Assert.Equal((newerFrame.MessageId.ToString(), CloudProErrorCode.DtoVersionNotSupported), ((string)unsupported["MessageId"], ErrorCode(unsupported)));
        }
        finally
        {
            deviceState.SetConnectionStatus(ReceiverSide.Right, ConnectionStatus.Connected);
        }
    });

    [Fact]
    public Task Ping_IsEchoedToItsSender() => InSessionAsync(async session =>
    {
        var ping = new PingMessageDto { MessageId = Guid.NewGuid() };

        await session.SendAsync("PingAnswerReceived", ping);

        Assert.Equal(ping.MessageId.ToString(), (string)(await AnswerAsync(session, "Ping"))["MessageId"]);
    });

    [Fact]
    public Task ConnectToHearingAids_ConnectsBothSidesTakingOverTheRequestedTimeouts_OrReportsBluetoothOff() => InSessionAsync(async session =>
    {
        var options = Resolve<ICloudProgrammerOptionsProvider>().Options;
        var (retries, timeout) = (options.HearingAidConnectAndInitRetryCount, options.BluetoothConnectionTimeout);
        var request = new ConnectToHearingAidsRequestDto { SessionId = Guid.NewGuid(), MessageId = Guid.NewGuid(), ConnectionRetries = 3, ConnectionTimeout = 700 };
        try
        {
            await session.SendAsync("ConnectToHearingAidsReceived", request);
            var answer = await AnswerAsync(session, "ConnectToHearingAidsAnswer");
            Assert.Equal((request.MessageId.ToString(), true, true, CloudProErrorCode.NoError),
                ((string)answer["MessageId"], (bool)answer["LeftHiConnected"], (bool)answer["RightHiConnected"], ErrorCode(answer)));
            Assert.Equal((3, 700), (options.HearingAidConnectAndInitRetryCount, options.BluetoothConnectionTimeout));

            Adapter.IsOn = false;
            await session.SendAsync("ConnectToHearingAidsReceived", new ConnectToHearingAidsRequestDto { ConnectionRetries = 1, ConnectionTimeout = 100 });
            var bluetoothOff = await AnswerAsync(session, "ConnectToHearingAidsAnswer", count: 2);
            Assert.Equal((CloudProErrorCode.BleNotSupportedOrDisabled, "Error while connecting to HIs"), (ErrorCode(bluetoothOff), (string)bluetoothOff["ErrorText"]));
        }
        finally
        {
            Adapter.IsOn = true;
            (options.HearingAidConnectAndInitRetryCount, options.BluetoothConnectionTimeout) = (retries, timeout);
        }
    });

    [Fact]
    public Task Signals_ReconnectTheHearingAids_OrEndTheRemoteFitting() => InSessionAsync(async session =>
    {
        var sessionId = await ConfirmAsync(session);
        var remoteFitting = Resolve<IRemoteFittingService>();
        var ended = new List<bool>();
        EventHandler<bool> end = (_, shouldEnd) => ended.Add(shouldEnd);
        remoteFitting.EndRemoteFittingEvent += end;
        try
        {
            await session.SendAsync("SignalReceived", new CloudProSignalDto { SessionId = sessionId, MessageId = Guid.NewGuid(), SignalToExecute = CloudProSignal.ReconnectionRequest });
            var reconnected = await AnswerAsync(session, "AckMessage", count: 2);
            await session.SendAsync("SignalReceived", new CloudProSignalDto { SessionId = sessionId, MessageId = Guid.NewGuid(), SignalToExecute = CloudProSignal.RemoteFittingEnded });
            await StartedApp.WaitAsync(() => Task.FromResult(ended.Count == 1));

            Assert.Equal(CloudProErrorCode.NoError, ErrorCode(reconnected));
            Assert.Equal(new[] { true }, ended);
        }
        finally
        {
            remoteFitting.EndRemoteFittingEvent -= end;
        }
    });

    [Fact]
    public Task UnknownSignal_OfTheConfirmedSession_IsIgnored_AndPingsAreStillEchoed() => InSessionAsync(async session =>
    {
        var sessionId = await ConfirmAsync(session);
        var ping = new PingMessageDto { MessageId = Guid.NewGuid() };

        Assert.True(await session.SendAsync("SignalReceived", new CloudProSignalDto { SessionId = sessionId, MessageId = Guid.NewGuid(), SignalToExecute = (CloudProSignal)99 }));
        Assert.True(await session.SendAsync("PingAnswerReceived", ping));

        Assert.Equal(ping.MessageId.ToString(), (string)(await AnswerAsync(session, "Ping"))["MessageId"]);
        Assert.Equal(sessionId, Resolve<ICloudConnectionService>().CurrentConfirmedSession);
    });

    [Fact]
    public Task Acknowledgement_IsSignalledToTheProfessionalsPatient() => InSessionAsync(async session =>
    {
        Resolve<IRemoteFittingService>().SendDirectRemoteFittingResponse(CloudProSignal.ReconnectionRequest);

        var call = await session.WaitForCallAsync("SendSignal");
        Assert.Equal((RelaySession.Hcp, RelaySession.ConnexxPatient), ((string)call[0], (string)call[1]));
        Assert.Equal((int)CloudProSignal.ReconnectionRequest, (int)call[2]["SignalToExecute"]);
    });

    [Fact]
    public async Task MessagesArrivingWhileTheWearerDecidesLongerThanASecond_AreDropped()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var programmer = Resolve<ICloudProgrammerService>();
        var session = await RelaySession.OpenAsync();
        var asked = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        var decision = new TaskCompletionSource<ConfirmationResult>();
        try
        {
            Assert.True(await programmer.SetupCloudConnectionAsync(session.Request, (_, _) =>
            {
                asked.TrySetResult();
                return decision.Task;
            }));
            await session.SendAsync("ConfirmationRequestReceived", new ConfirmationRequestDto { SessionId = Guid.NewGuid() });
            await asked.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.True(await session.SendAsync("PingAnswerReceived", new PingMessageDto()));
            await Task.Delay(1500);
            decision.SetResult(ConfirmationResult.Yes);
            await AnswerAsync(session, "ConfirmationRequestAnswer");

            Assert.Empty(await session.CallsAsync("Ping"));
        }
        finally
        {
            await programmer.StopProgrammerService();
        }
    }

    [Fact]
    public Task StopRemoteFitting_ReleasesTheHearingAids_AndLeavesTheRelay() => InSessionAsync(async session =>
    {
        Resolve<IRemoteFittingService>().StopRemoteFitting();

        await StartedApp.WaitAsync(() => Task.FromResult(Resolve<IBleHearingAidAccess>().Right == null));
        await StartedApp.WaitAsync(async () => !await session.SendAsync("PingAnswerReceived", new PingMessageDto()));
    });
}
