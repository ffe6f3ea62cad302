using Component.CloudProMobile.BleHearingAidAccess.Contracts;
using Component.CloudProMobile.BleHearingAidAccess.Exceptions;
using Component.CloudProMobile.BleHearingAidAccess.Tests.App;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Extensions;
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;
using DRALADEX.Maui.Tests;
using RENBEVIA.Foundation.Bluetooth;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.CloudProMobile.BleHearingAidAccess.Tests;

/// <summary>
/// The professional's access to the started app's selected fake hearing aids, over the phone's Bluetooth.
/// </summary>
[Collection(nameof(StartedApp))]
public class BleHearingAidAccessTests(StartedApp app)
{
    private static IHearingSystem Selected => BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem;

    /// <summary>
    /// The access to the selected hearing aids, released after the work.
    /// </summary>
    private async Task WithAccessAsync(Func<IBleHearingAidAccess, Task> work)
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var access = BasicLocator.CurrentBasic.Resolve<IBleHearingAidAccess>();
        access.Initialize();
        try
        {
            await work(access);
        }
        finally
        {
            access.Cleanup();
        }
    }

    [Fact]
    public Task Initialize_BindsBothSidesOfTheSelectedSystem_AndBluetoothComesFromThePhone() => WithAccessAsync(async access =>
    {
        Assert.Equal((Side.Left, Side.Right), (access.Left.Side, access.Right.Side));
        Assert.Equal((true, false, false), (access.IsBinaural, access.IsMonauralLeft, access.IsMonauralRight));
        Assert.Equal((true, BondState.Bonded), (access.Left.IsConnected, access.Left.BondState));
        Assert.Equal((true, true), (access.IsBluetoothAvailable, await access.IsBluetoothOn()));
        Adapter.IsOn = false;
        try
        {
            Assert.False(await access.IsBluetoothOn());
        }
        finally
        {
            Adapter.IsOn = true;
        }

        access.Cleanup();
        Assert.Equal((null, null, false), (access.Left, access.Right, access.IsBinaural));
    });

    [Fact]
    public Task Connect_WaitsUntilTheSideConnects_OrGivesUpAfterTheBudget() => WithAccessAsync(async access =>
    {
        var deviceState = (FakeDeviceStateExtension)Selected.DeviceState();
        try
        {
            deviceState.SetConnectionStatus(ReceiverSide.Left, ConnectionStatus.Disconnected);
            var connecting = access.Left.Connect(2000, 1);
            await Task.Delay(100);
            Assert.False(connecting.IsCompleted);
            deviceState.SetConnectionStatus(ReceiverSide.Left, ConnectionStatus.Connected);
            Assert.True(await connecting);

            deviceState.SetConnectionStatus(ReceiverSide.Right, ConnectionStatus.Disconnected);
            Assert.False(await access.Right.Connect(100, 2));
        }
        finally
        {
            deviceState.SetConnectionStatus(ReceiverSide.Both, ConnectionStatus.Connected);
        }
    });

    [Fact]
    public Task Connect_IsFalseAfterTheBudget_WhenTheProgrammingServiceNeverOpens() => WithAccessAsync(async access =>
    {
        var fake = (IFakeBleHearingSystem)Selected;
        var programming = fake.GetExtension<ITaltalinProgrammingServiceExtension>();
        fake.AddExtension<ITaltalinProgrammingServiceExtension, UnopeningProgrammingService>(new UnopeningProgrammingService());
        try
        {
            Assert.False(await access.Left.Connect(100, 2));
        }
        finally
        {
            fake.AddExtension<ITaltalinProgrammingServiceExtension, ITaltalinProgrammingServiceExtension>(programming);
        }
    });

    [Fact]
    public Task I2CSendFrame_WithoutAnswer_IsATimeout_OrTheEndOfTheConnectionOnceTheSideIsGone() => WithAccessAsync(async access =>
    {
        var fake = (IFakeBleHearingSystem)Selected;
        var programming = fake.GetExtension<ITaltalinProgrammingServiceExtension>();
        var deviceState = (FakeDeviceStateExtension)fake.DeviceState();
        fake.AddExtension<ITaltalinProgrammingServiceExtension, UnansweringProgrammingService>(new UnansweringProgrammingService());
        try
        {
            var timeout = await Assert.ThrowsAsync<TaltalinProgrammingServiceException>(() => access.Left.I2CSendFrame(new byte[] { 1 }, new byte[1], 50));
            deviceState.SetConnectionStatus(ReceiverSide.Left, ConnectionStatus.Disconnected);
            var ended = await Assert.ThrowsAsync<TaltalinProgrammingServiceException>(() => access.Left.I2CSendFrame(new byte[] { 1 }, new byte[1], 50));

            Assert.Equal((CloudProErrorCode.Timeout, CloudProErrorCode.EndConnection), (timeout.ErrorCode, ended.ErrorCode));
        }
        finally
        {
            deviceState.SetConnectionStatus(ReceiverSide.Left, ConnectionStatus.Connected);
            fake.AddExtension<ITaltalinProgrammingServiceExtension, ITaltalinProgrammingServiceExtension>(programming);
        }
    });
}
