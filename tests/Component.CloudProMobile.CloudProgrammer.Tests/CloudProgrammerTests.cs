using Component.CloudProMobile.BleHearingAidAccess.Contracts;
using Component.CloudProMobile.CloudProgrammer.Services;
using Component.HearingAidSimulation.Extensions;
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;
using DryIoc;
using FitAppBaseShared.CloudPro;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.CloudProMobile.CloudProgrammer.Tests;

public class CloudProgrammerTests
{
    private static async Task<Guid> ConfirmAsync(CloudSession session)
    {
        var sessionId = Guid.NewGuid();
        session.Relay.Last.Send("ConfirmationRequestReceived", CloudSession.Hcp, new ConfirmationRequestDto { SessionId = sessionId, MessageId = Guid.NewGuid(), HcpName = "Dr. Berg", Timeout = 30 });
        await session.WaitForAnswer<ConfirmationRequestAnswerDto>("ConfirmationRequestAnswer");
        return sessionId;
    }

    private static IICSendFrameRequestDto Frame(Guid sessionId, Guid messageId, int answerLength = 2) => new()
    {
        SessionId = sessionId, MessageId = messageId, Side = Side.Right, RequestData = new byte[] { 0x10, 0x20 }, ExpectedAnswerLength = answerLength, BleTransceiveTimeoutMs = 1000,
    };

    [Fact]
    public async Task SetupCloudConnection_BindsTheHearingAids_AndRegistersWithTheSessionRelay()
    {
        using var session = await CloudSession.CreateAsync();

        Assert.True(await session.SetupAsync());

        Assert.NotNull(session.App.Container.Resolve<IBleHearingAidAccess>().Right);
        Assert.Equal(("http://relay.test/signalr", "RemoteFittingHub", "Bearer channel"), (session.Relay.Last.Url, session.Relay.Last.HubName, session.Relay.Last.Headers["Authorization"]));
        Assert.Equal(new object[] { CloudSession.Hcp, CloudSession.Patient }, Assert.Single(session.Calls("RegisterClientWithNotification")).Arguments);
    }

    [Fact]
    public async Task SetupCloudConnection_WithoutRequestOrConfirmation_IsFalse_AndAnIncompleteRequestIsRefused()
    {
        using var session = await CloudSession.CreateAsync();

        Assert.False(await session.Programmer.SetupCloudConnectionAsync(null, (_, _) => Task.FromResult(ConfirmationResult.Yes)));
        Assert.False(await session.Programmer.SetupCloudConnectionAsync(CloudSession.Request(), null));
        var request = CloudSession.Request();
        request.ChannelToken = " ";
        await Assert.ThrowsAsync<Exception>(() => session.Programmer.SetupCloudConnectionAsync(request, (_, _) => Task.FromResult(ConfirmationResult.Yes)));
        Assert.Empty(session.Relay.Connections);
    }

    [Fact]
    public async Task ConfirmationRequest_IsAcknowledged_AskedOfTheWearer_AndAYesConfirmsTheSession()
    {
        using var session = await CloudSession.CreateAsync();
        await session.SetupAsync();
        var request = new ConfirmationRequestDto { SessionId = Guid.NewGuid(), MessageId = Guid.NewGuid(), HcpName = "Dr. Berg", Timeout = 30 };

        session.Relay.Last.Send("ConfirmationRequestReceived", CloudSession.Hcp, request);

        var answer = await session.WaitForAnswer<ConfirmationRequestAnswerDto>("ConfirmationRequestAnswer");
        Assert.Equal(request.MessageId, (await session.WaitForAnswer<AckMessageDto>("AckMessage")).MessageId);
        Assert.Equal(("Dr. Berg", 30), Assert.Single(session.ConfirmationRequests));
        Assert.Equal((request.SessionId, request.MessageId, ConfirmationResult.Yes), (answer.SessionId, answer.MessageId, answer.Result));
        Assert.Equal(request.SessionId, session.Connection.CurrentConfirmedSession);
    }

    [Fact]
    public async Task ConfirmationRequest_AnsweredNo_LeavesTheSessionUnconfirmed()
    {
        using var session = await CloudSession.CreateAsync();
        session.Answer = () => Task.FromResult(ConfirmationResult.No);
        await session.SetupAsync();

        await ConfirmAsync(session);

        Assert.Null(session.Connection.CurrentConfirmedSession);
    }

    [Fact]
    public async Task IicFrame_OfTheConfirmedSession_IsSentToTheHearingAid_OncePerMessage()
    {
        using var session = await CloudSession.CreateAsync();
        await session.SetupAsync();
        var sessionId = await ConfirmAsync(session);
        var messageId = Guid.NewGuid();

        session.Relay.Last.Send("IICSendFrameReceived", CloudSession.Hcp, Frame(sessionId, messageId));
        var answer = await session.WaitForAnswer<IICSendFrameRequestAnswerDto>("IICSendFrameAnswer");
        session.Relay.Last.Send("IICSendFrameReceived", CloudSession.Hcp, Frame(sessionId, messageId));
        session.Relay.Last.Send("IICSendFrameReceived", CloudSession.Hcp, Frame(Guid.NewGuid(), Guid.NewGuid()));
        session.Relay.Last.Send("IICSendFrameReceived", CloudSession.Hcp, Frame(sessionId, Guid.NewGuid(), answerLength: 0));
        var acknowledged = await session.WaitForAnswer<AckMessageDto>("AckMessage", count: 2);

        Assert.Equal((messageId, CloudProErrorCode.NoError), (answer.MessageId, answer.ErrorCode));
        Assert.Equal(new byte[2], answer.AnswerData);
        Assert.Single(session.Calls("IICSendFrameAnswer"));
        Assert.Equal(sessionId, acknowledged.SessionId);
    }

    [Fact]
    public async Task IicFrame_ForADisconnectedHearingAid_OrInAnUnsupportedVersion_IsAnsweredWithAnError()
    {
        using var session = await CloudSession.CreateAsync();
        await session.SetupAsync();
        var sessionId = await ConfirmAsync(session);
        ((FakeDeviceStateExtension)session.Fake.DeviceState()).SetConnectionStatus(ReceiverSide.Right, ConnectionStatus.Disconnected);

        session.Relay.Last.Send("IICSendFrameReceived", CloudSession.Hcp, Frame(sessionId, Guid.NewGuid()));
        var notConnected = await session.WaitForAnswer<IICSendFrameRequestAnswerDto>("IICSendFrameAnswer");
        var newerFrame = Frame(sessionId, Guid.NewGuid());
        newerFrame.Version = 2;
        session.Relay.Last.Send("IICSendFrameReceived", CloudSession.Hcp, newerFrame);
        var unsupported = await session.WaitForAnswer<IICSendFrameRequestAnswerDto>("ConnectToHearingAidsAnswer");

        Assert.Equal((CloudProErrorCode.BleTransmissionFailed, 0), (notConnected.ErrorCode, notConnected.AnswerData.Length));
        Assert.Equal((newerFrame.MessageId, CloudProErrorCode.DtoVersionNotSupported), (unsupported.MessageId, unsupported.ErrorCode));
    }

    [Fact]
    public async Task Ping_IsEchoedToItsSender()
    {
        using var session = await CloudSession.CreateAsync();
        await session.SetupAsync();
        var ping = new PingMessageDto { MessageId = Guid.NewGuid() };

        session.Relay.Last.Send("PingAnswerReceived", CloudSession.Hcp, ping);

        Assert.Equal(ping.MessageId, (await session.WaitForAnswer<PingMessageDto>("Ping")).MessageId);
    }

    [Fact]
    public async Task ConnectToHearingAids_ConnectsBothSides_TakingOverTheRequestedTimeouts()
    {
        using var session = await CloudSession.CreateAsync();
        await session.SetupAsync();
        var request = new ConnectToHearingAidsRequestDto { SessionId = Guid.NewGuid(), MessageId = Guid.NewGuid(), ConnectionRetries = 3, ConnectionTimeout = 700 };

        session.Relay.Last.Send("ConnectToHearingAidsReceived", CloudSession.Hcp, request);

        var answer = await session.WaitForAnswer<ConnectToHearingAidsRequestAnswerDto>("ConnectToHearingAidsAnswer");
        Assert.Equal((request.MessageId, true, true, CloudProErrorCode.NoError), (answer.MessageId, answer.LeftHiConnected, answer.RightHiConnected, answer.ErrorCode));
        var options = session.App.Container.Resolve<ICloudProgrammerOptionsProvider>().Options;
        Assert.Equal((3, 700), (options.HearingAidConnectAndInitRetryCount, options.BluetoothConnectionTimeout));
    }

    [Fact]
    public async Task ConnectToHearingAids_WithBluetoothOff_ReportsIt()
    {
        using var session = await CloudSession.CreateAsync();
        await session.SetupAsync();
        session.Adapter.TurnedOn = false;

        session.Relay.Last.Send("ConnectToHearingAidsReceived", CloudSession.Hcp, new ConnectToHearingAidsRequestDto { ConnectionRetries = 1, ConnectionTimeout = 100 });

        var answer = await session.WaitForAnswer<ConnectToHearingAidsRequestAnswerDto>("ConnectToHearingAidsAnswer");
        Assert.Equal((CloudProErrorCode.BleNotSupportedOrDisabled, "Error while connecting to HIs"), (answer.ErrorCode, answer.ErrorText));
    }

    [Fact]
    public async Task Signals_ReconnectTheHearingAids_OrEndTheRemoteFitting()
    {
        using var session = await CloudSession.CreateAsync();
        await session.SetupAsync();
        var sessionId = await ConfirmAsync(session);
        var ended = new List<bool>();
        session.Programmer.EndRemoteFitting += (_, shouldEnd) => ended.Add(shouldEnd);

        session.Relay.Last.Send("SignalReceived", CloudSession.Hcp, new CloudProSignalDto { SessionId = sessionId, MessageId = Guid.NewGuid(), SignalToExecute = CloudProSignal.ReconnectionRequest });
        var reconnected = await session.WaitForAnswer<AckMessageDto>("AckMessage", count: 2);
        session.Relay.Last.Send("SignalReceived", CloudSession.Hcp, new CloudProSignalDto { SessionId = sessionId, MessageId = Guid.NewGuid(), SignalToExecute = CloudProSignal.RemoteFittingEnded });

        Assert.Equal(CloudProErrorCode.NoError, reconnected.ErrorCode);
        Assert.Equal(new[] { true }, ended);
    }

    [Fact]
    public async Task Acknowledgement_IsSignalledToTheProfessionalsPatient()
    {
        using var session = await CloudSession.CreateAsync();
        await session.SetupAsync();

        session.Programmer.SendRemoteFittingRequestAcknowledgement(CloudProSignal.ReconnectionRequest);

        var call = Assert.Single(session.Calls("SendSignal"));
        Assert.Equal(new object[] { CloudSession.Hcp, "cxx-patient-1" }, call.Arguments[..2]);
        Assert.Equal(CloudProSignal.ReconnectionRequest, Assert.IsType<CloudProSignalDto>(call.Arguments[2]).SignalToExecute);
    }

    [Fact]
    public async Task MessagesArrivingWhileTheWearerDecides_AreDropped()
    {
        using var session = await CloudSession.CreateAsync();
        var decision = new TaskCompletionSource<ConfirmationResult>();
        session.Answer = () => decision.Task;
        await session.SetupAsync();

        session.Relay.Last.Send("ConfirmationRequestReceived", CloudSession.Hcp, new ConfirmationRequestDto { SessionId = Guid.NewGuid() });
        session.Relay.Last.Send("PingAnswerReceived", CloudSession.Hcp, new PingMessageDto());
        decision.SetResult(ConfirmationResult.Yes);
        await session.WaitForAnswer<ConfirmationRequestAnswerDto>("ConfirmationRequestAnswer");

        Assert.Empty(session.Calls("Ping"));
    }

    [Fact]
    public async Task StopProgrammerService_ReleasesTheHearingAids_AndClosesTheRelayConnection()
    {
        using var session = await CloudSession.CreateAsync();
        await session.SetupAsync();

        await session.Programmer.StopProgrammerService();

        Assert.Null(session.App.Container.Resolve<IBleHearingAidAccess>().Right);
        Assert.True(session.Relay.Last.IsStopped);
    }

    [Fact]
    public async Task ASession_EndsAfterTheInactivityTimeout_WhichEachMessageExtends()
    {
        using var session = await CloudSession.CreateAsync(inactivityTimeoutSec: 4);
        var ended = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        session.Programmer.EndRemoteFitting += (_, shouldEnd) => ended.TrySetResult(shouldEnd);
        await session.SetupAsync();

        await Task.Delay(2000);
        session.Relay.Last.Send("PingAnswerReceived", CloudSession.Hcp, new PingMessageDto());
        await Task.Delay(2800);
        Assert.False(session.Relay.Last.IsStopped);

        Assert.True(await ended.Task.WaitAsync(TimeSpan.FromSeconds(15)));
        Assert.True(session.Relay.Last.IsStopped);
        await Task.Delay(200);
    }
}
