using Component.HaDataProvider.DataLoggingReadout;
using FapiProtocol.Core.Contracts;
using FapiProtocol.Core.Internals;
using FapiProtocol.Core.Internals.Accessory;
using FapiProtocol.Core.Internals.Request;
using FapiProtocol.Core.Models;
using FapiProtocol.Droid.Internals;
using Microsoft.Extensions.Logging.Abstractions;
using SHS.SAT.CommunicationFramework.FapiFramework.CommHiAnalyzerProvider;
using Datalogging = FapiAccessLayer.ProductFapiService.Datalogging.Service;

namespace FapiProtocol.Tests;

public class GattRequestTests
{
    [Fact]
    public async Task DataLoggingReadout_LeavesTheGattClientAsOneProgrammingRequest_AndTheDevicesAnswerCompletesIt()
    {
        var device = new Device();
        var client = GattClient(device);
        var counter = new TaskCompletionSource<int>();
        client.TransactionCounterChanged += (_, e) => counter.TrySetResult(e.TransactionCounter);
        var request = new DataLoggingRequest(NullLogger<DataLoggingRequest>.Instance)
            .GetRequest([new FapiContract(Datalogging.Id, 16, 2)], new FapiRequestGeneratorFactory());

        Assert.True(await client.OpenSessionAsync(default));
        Assert.True(await client.SendRequestAsync(request, default));

        // The access layer stand-in gives the 86 read items no bytes, so the packet is header and (unauthenticated, zero) HMAC.
        Assert.Equal(86, request.Data[Datalogging.Id].Data.Count);
        Assert.Equal([(byte)RequestCode.CreateSession, 0, 0, 0, 1, 2, 3, 4], device.Received[0]);
        Assert.Equal([(byte)RequestCode.ProgrammingRequest, Device.Token, 0, 0, 0, 0, 0, 0], device.Received[1]);
        Assert.Equal(0x1234, await counter.Task.WaitAsync(TimeSpan.FromSeconds(5)));
    }

    /// <summary>
    /// Where a hearing aid would answer: grants a session and acknowledges each programming request.
    /// </summary>
    [Fact]
    public async Task SessionClosedByTheDevice_AfterAClosingWithoutSession_IsReopened()
    {
        var device = new Device();
        var client = GattClient(device);
        var counter = new TaskCompletionSource<int>();
        client.TransactionCounterChanged += (_, e) => counter.TrySetResult(e.TransactionCounter);

        Assert.True(await client.CloseConnectionAsync(default));
        Assert.True(await client.OpenSessionAsync(default));
        device.Notify([(byte)ResponseCode.SessionClosed, Device.Token]);

        // The reopen's first programming request (protocol version) is answered with the device's counter.
        Assert.Equal(0x1234, await counter.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        Assert.Equal([(byte)RequestCode.CreateSession, 0, 0, 0, 1, 2, 3, 4], device.Received[1]);
    }

    [Fact]
    public async Task Close_TheDeviceDoesNotTake_IsReportedAsFailed()
    {
        var device = new Device();
        var client = GattClient(device);
        var request = new DataLoggingRequest(NullLogger<DataLoggingRequest>.Instance)
            .GetRequest([new FapiContract(Datalogging.Id, 16, 2)], new FapiRequestGeneratorFactory());
        Assert.True(await client.OpenSessionAsync(default));
        Assert.True(await client.SendRequestAsync(request, default));

        Assert.False(await client.CloseConnectionAsync(default));
        Assert.Equal((byte)RequestCode.CloseSession, device.Received[^1][0]);
    }

    private static IFapiCommunication GattClient(Device device)
    {
        var argsFactory = new FapiAccessoryArgsFactory(new FapiAccessoryProvider(new CommHiAnalyzer()),
            new EcdsaCalculation(), new DiffieHellmanCalculation(), new HmacCalculation());
        return new FapiCommunicationFactory(argsFactory, new FapiSettingViewerFactory(null, new FapiErrorCodeParser()))
            .CreateGattClient(device, [1, 2, 3, 4]);
    }

    private sealed class Device : IFapiMessenger
    {
        public const byte Token = 0x2A;
        private EventHandler<byte[]> _answer;

        public event EventHandler<bool> DeviceDisconnected;

        public List<byte[]> Received { get; } = [];

        public bool IsConnected => true;

        public int MaximumPackageLength => 20;

        public Task<bool> SendRequestAsync(byte[] data, int responseLength, CancellationToken cancellationToken)
        {
            Received.Add(data);
            if (data[0] == (byte)RequestCode.CreateSession)
            {
                _answer(this, [(byte)ResponseCode.SessionStarted, Token, 0, 0, .. data[4..8]]);
            }
            else if (data[0] == (byte)RequestCode.ProgrammingRequest)
            {
                _answer(this, [(byte)ResponseCode.ProgrammingResponse, Token, 0x34, 0x12]);
            }

            // A close request does not get through to it.
            return Task.FromResult(data[0] != (byte)RequestCode.CloseSession);
        }

        public Task<bool> StartUpdatesAsync(EventHandler<byte[]> handler, CancellationToken cancellationToken)
        {
            _answer = handler;
            return Task.FromResult(true);
        }

        public Task<bool> StopUpdatesAsync(EventHandler<byte[]> handler, CancellationToken cancellationToken) => Task.FromResult(true);

        /// <summary>
        /// The device reports on its own, unasked.
        /// </summary>
        public void Notify(byte[] response) => _answer(this, response);
    }
}
