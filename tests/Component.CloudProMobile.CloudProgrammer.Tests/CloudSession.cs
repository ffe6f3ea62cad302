using Component.CloudProMobile.BleHearingAidAccess.Tests.App;
using Component.CloudProMobile.CloudProgrammer.Contracts;
using Component.CloudProMobile.CloudProgrammer.Services;
using Component.CloudProMobile.SignalRClient.Contracts;
using Component.CloudProMobile.SignalRClient.Services;
using Component.CloudProMobile.SignalRClient.Tests.App;
using Component.HearingAidConnection.Services;
using Component.HearingAidConnection.Tests;
using Component.HearingAidSimulation.Tests.App;
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;
using DryIoc;
using Microsoft.Extensions.DependencyInjection;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using Acoustic = RENBEVIA.Foundation.Acoustic.Abstractions;
using BleStartup = Component.CloudProMobile.BleHearingAidAccess.Startup;
using SignalRStartup = Component.CloudProMobile.SignalRClient.Startup;

namespace Component.CloudProMobile.CloudProgrammer.Tests;

/// <summary>
/// The app with a fake hearing system selected and the in-memory relay in place of the cloud,
/// ready to set up a remote fitting session.
/// </summary>
internal sealed class CloudSession : IDisposable
{
    public const string Hcp = "hcp-1";
    public const string Patient = "patient-1";

    private CloudSession(TestApp app, FakeRelay relay, PhoneAdapter adapter, IHearingSystem fake)
    {
        App = app;
        Relay = relay;
        Adapter = adapter;
        Fake = fake;
    }

    public TestApp App { get; }

    public FakeRelay Relay { get; }

    public PhoneAdapter Adapter { get; }

    public IHearingSystem Fake { get; }

    public ICloudProgrammerService Programmer => App.Container.Resolve<ICloudProgrammerService>();

    public ICloudConnectionService Connection => App.Container.Resolve<ICloudConnectionService>();

    public List<(string Name, int Timeout)> ConfirmationRequests { get; } = new();

    public Func<Task<ConfirmationResult>> Answer { get; set; } = () => Task.FromResult(ConfirmationResult.Yes);

    public static RemoteFittingRequest Request() => new()
    {
        ConnexxId = Hcp, PatientId = Patient, ConnexxPatientId = "cxx-patient-1", ChannelToken = "channel",
        RelayUrl = "http://relay.test/signalr", HubName = "RemoteFittingHub",
    };

    public static async Task<CloudSession> CreateAsync(int inactivityTimeoutSec = 900)
    {
        var relay = new FakeRelay();
        var adapter = new PhoneAdapter();
        var app = new TestApp(services =>
        {
            BleStartup.ConfigureServices(services);
            SignalRStartup.ConfigureServices(services);
            Startup.ConfigureServices(services);
            services.AddSingleton<IAdapter>(adapter);
            services.AddSingleton<IHubConnectionWrapperFactory>(relay);
            services.AddSingleton<Acoustic.IHearingSystemFactory, AcousticHearingSystemFactory>();
        });
        app.Container.Resolve<ICloudProgrammerOptionsProvider>().Options.HubConnectionCloseOnIncactivityTimeoutSec = inactivityTimeoutSec;
        var fake = await app.MakeFakesAvailableAsync();
        app.Container.Resolve<IInternalHearingSystemProvider>().BleHearingSystem = fake;
        return new CloudSession(app, relay, adapter, fake);
    }

    public Task<bool> SetupAsync() => Programmer.SetupCloudConnectionAsync(Request(), async (name, timeout) =>
    {
        ConfirmationRequests.Add((name, timeout));
        return await Answer();
    });

    public List<(string Method, object[] Arguments)> Calls(string method)
    {
        lock (Relay.Last.Calls)
        {
            return Relay.Last.Calls.Where(call => call.Method == method).ToList();
        }
    }

    public async Task<T> WaitForAnswer<T>(string method, int count = 1)
    {
        for (var i = 0; i < 500 && Calls(method).Count < count; i++)
        {
            await Task.Delay(20);
        }

        var call = Calls(method)[count - 1];
        Assert.Equal(new object[] { Hcp, Patient }, call.Arguments[..2]);
        return Assert.IsType<T>(call.Arguments[2]);
    }

    public void Dispose()
    {
        Programmer.StopProgrammerService().Wait();
        App.Dispose();
    }
}
