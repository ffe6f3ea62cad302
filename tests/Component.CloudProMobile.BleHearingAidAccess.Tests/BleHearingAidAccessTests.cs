using Component.CloudProMobile.BleHearingAidAccess.Contracts;
using Component.CloudProMobile.BleHearingAidAccess.Exceptions;
using Component.CloudProMobile.BleHearingAidAccess.Tests.App;
using Component.HearingAidConnection.Services;
using Component.HearingAidConnection.Tests;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Extensions;
using Component.HearingAidSimulation.Tests.App;
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;
using DryIoc;
using Microsoft.Extensions.DependencyInjection;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Acoustic = RENBEVIA.Foundation.Acoustic.Abstractions;

namespace Component.CloudProMobile.BleHearingAidAccess.Tests;

public class BleHearingAidAccessTests
{
    private static TestApp CreateApp(PhoneAdapter adapter = null) => new(services =>
    {
        Startup.ConfigureServices(services);
        services.AddSingleton<IAdapter>(adapter ?? new PhoneAdapter());
        services.AddSingleton<Acoustic.IHearingSystemFactory, AcousticHearingSystemFactory>();
    });

    private static async Task<(IBleHearingAidAccess Access, IHearingSystem Fake)> SelectFakeAsync(TestApp app)
    {
        var fake = await app.MakeFakesAvailableAsync();
        app.Container.Resolve<IInternalHearingSystemProvider>().BleHearingSystem = fake;
        var access = app.Container.Resolve<IBleHearingAidAccess>();
        access.Initialize();
        return (access, fake);
    }

    [Fact]
    public async Task Initialize_BindsBothSidesOfTheSelectedSystem_AndFollowsTheNextSelection()
    {
        using var app = CreateApp();
        var access = app.Container.Resolve<IBleHearingAidAccess>();
        access.Initialize();
        Assert.Null(access.Left);

        var fake = await app.MakeFakesAvailableAsync();
        app.Container.Resolve<IInternalHearingSystemProvider>().BleHearingSystem = fake;

        Assert.Equal((Side.Left, Side.Right), (access.Left.Side, access.Right.Side));
        Assert.Equal((true, false, false), (access.IsBinaural, access.IsMonauralLeft, access.IsMonauralRight));
        Assert.Equal((true, BondState.Bonded), (access.Left.IsConnected, access.Left.BondState));

        access.Cleanup();
        Assert.Equal((null, null, false), (access.Left, access.Right, access.IsBinaural));
    }

    [Fact]
    public async Task BluetoothState_ComesFromTheAdapter_AndAFailingAdapterCountsAsOff()
    {
        var adapter = new PhoneAdapter { BluetoothAvailable = false };
        using var app = CreateApp(adapter);
        var access = app.Container.Resolve<IBleHearingAidAccess>();

        Assert.Equal((false, true), (access.IsBluetoothAvailable, await access.IsBluetoothOn()));
        adapter.Failing = true;
        Assert.False(await access.IsBluetoothOn());
    }

    [Fact]
    public async Task Connect_StartsProgramming_AndI2CSendFrame_CopiesTheAnswer()
    {
        using var app = CreateApp();
        var (access, _) = await SelectFakeAsync(app);

        Assert.True(await access.Left.Connect(1000, 2));
        var answer = new byte[] { 0xFF, 0xFF, 0xFF };
        await access.Left.I2CSendFrame(new byte[] { 0x01, 0x02 }, answer, 1000);

        Assert.Equal(new byte[3], answer);
        await access.Left.StopProgrammingService();
    }

    [Fact]
    public async Task Connect_WaitsUntilTheSideConnects_OrGivesUpAfterTheBudget()
    {
        using var app = CreateApp();
        var (access, fake) = await SelectFakeAsync(app);
        var deviceState = (FakeDeviceStateExtension)fake.DeviceState();
        deviceState.SetConnectionStatus(ReceiverSide.Left, ConnectionStatus.Disconnected);

        var connecting = access.Left.Connect(2000, 1);
        await Task.Delay(100);
        Assert.False(connecting.IsCompleted);
        deviceState.SetConnectionStatus(ReceiverSide.Left, ConnectionStatus.Connected);
        Assert.True(await connecting);

        deviceState.SetConnectionStatus(ReceiverSide.Right, ConnectionStatus.Disconnected);
        Assert.False(await access.Right.Connect(100, 2));
    }

    [Fact]
    public async Task I2CSendFrame_WithoutAnswer_IsATimeout_OrTheEndOfTheConnectionOnceTheSideIsGone()
    {
        using var app = CreateApp();
        var (access, fake) = await SelectFakeAsync(app);
        ((IFakeBleHearingSystem)fake).AddExtension<ITaltalinProgrammingServiceExtension, UnansweringProgrammingService>(new UnansweringProgrammingService());

        var timeout = await Assert.ThrowsAsync<TaltalinProgrammingServiceException>(() => access.Left.I2CSendFrame(new byte[] { 1 }, new byte[1], 50));
        ((FakeDeviceStateExtension)fake.DeviceState()).SetConnectionStatus(ReceiverSide.Left, ConnectionStatus.Disconnected);
        var ended = await Assert.ThrowsAsync<TaltalinProgrammingServiceException>(() => access.Left.I2CSendFrame(new byte[] { 1 }, new byte[1], 50));

        Assert.Equal((CloudProErrorCode.Timeout, CloudProErrorCode.EndConnection), (timeout.ErrorCode, ended.ErrorCode));
    }
}
