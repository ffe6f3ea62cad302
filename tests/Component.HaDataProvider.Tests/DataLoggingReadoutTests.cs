using Component.HaDataProvider.Abstractions;
using Component.HaDataProvider.Tests.App;
using Component.HearingAidSimulation.Abstraction;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using Component.HearingAidConnection.Abstractions;
using DRALADEX.Maui.Tests;
using FapiAccessLayer;
using FapiAccessLayer.ProductFapiConfiguration.Datalogging;
using FapiAccessLayer.ProductFapiService.Datalogging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Exceptions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using RENBEVIA.Foundation.TaskExtension;

namespace Component.HaDataProvider.Tests;

/// <summary>
/// The data logging readout of the started app's connected fake hearing system, its extension built
/// by the app's registered factory as the SDK's hearing system builds its extensions; the fake's
/// FAPI link offers no Datalogging service, so a device link that does stands in for it where a
/// test needs one.
/// </summary>
[Collection(nameof(StartedApp))]
public class DataLoggingReadoutTests(StartedApp app)
{
    /// <summary>
    /// Runs the readout on the connected fake, with the device's FAPI link in place of the fake's
    /// when one is given, and gives the fake its own link back.
    /// </summary>
    private async Task<T> OnTheFakeAsync<T>(Func<IHearingSystem, Task<T>> readout, DataloggingDevice device = null)
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var fake = (IFakeBleHearingSystem)BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem;
        var fapi = fake.Fapi();
        if (device != null)
        {
            fake.AddExtension<IFapiExtension, DataloggingDevice>(device);
        }

        fake.AddExtension<IDataLoggingExtension, IDataLoggingExtension>(BasicLocator.CurrentBasic.Resolve<IExtensionFactory<IDataLoggingExtension>>().GetExtension(fake));
        try
        {
            return await readout(fake);
        }
        finally
        {
            fake.RemoveExtension<IDataLoggingExtension>();
            fake.AddExtension<IFapiExtension, IFapiExtension>(fapi);
        }
    }

    private static DataloggingDevice DeviceWithFullLog()
    {
        var device = new DataloggingDevice();
        uint number = 1;
        foreach (var parameter in typeof(SettingViewer_16_2).GetProperties())
        {
            device.Log[parameter.Name] = parameter.PropertyType == typeof(ReadOnlyNumberVectorParameterAccessor)
                ? new FapiVectorValue(new uint[] { number, number + 1 }, 16)
                : new FapiScalarValue(number, 16);
            number++;
        }

        device.Log["DataLoggingEnable"] = new FapiScalarValue(1, 1);
        device.Log["IsLoggedDataModifiedByProgramHandling"] = new FapiScalarValue(1, 1);
        return device;
    }

    [Fact]
    public async Task Readout_reads_every_logged_value_of_Datalogging_16_2_in_one_read_request()
    {
        var device = DeviceWithFullLog();

        var result = await OnTheFakeAsync(fake => fake.DataLogging().ReadDataLoggingInformation(Side.Left, CancellationToken.None), device);

        var requested = Assert.Single(device.Received.Data).Value.Data;
        Assert.Equal(86, requested.Count);
        Assert.All(requested, data => Assert.Equal(FapiAccessMode.ReadOnly, data.Identity.Mode));
        Assert.Equal(requested.Select(data => data.Identity.Identifier), result.Keys);
        Assert.Equal(((FapiScalarValue)device.Log["BsohCellCapacity"]).Value, result["BsohCellCapacity"]);
        Assert.Equal(((FapiVectorValue)device.Log["LTDHistBer"]).Values, result["LTDHistBer"]);
        Assert.Equal(new DataAnalysisUsageLevelStep_16_2((int)((FapiScalarValue)device.Log["DataAnalysisUsageLevel"]).Value), result["DataAnalysisUsageLevel"]);
        Assert.Equal(OnOffLowercaseStep.On, result["DataLoggingEnable"]);
        Assert.Equal(YesNoStep.Yes, result["IsLoggedDataModifiedByProgramHandling"]);
    }

    [Fact]
    public async Task Readout_of_another_service_version_requests_and_reports_nothing()
    {
        var device = DeviceWithFullLog();
        device.Version = new Version(16, 3);

        var result = await OnTheFakeAsync(fake => fake.DataLogging().ReadDataLoggingInformation(Side.Right, CancellationToken.None), device);

        Assert.Empty(device.Received.Data);
        Assert.Empty(result);
    }

    [Fact]
    public async Task Readout_of_hearing_aids_without_the_Datalogging_service_reports_nothing()
    {
        Assert.Empty(await OnTheFakeAsync(fake => fake.DataLogging().ReadDataLoggingInformation(Side.Left, CancellationToken.None)));
    }

    [Fact]
    public async Task Readout_whose_write_the_device_refuses_ends_in_a_timeout()
    {
        await Assert.ThrowsAsync<OperationExceededTimeoutException>(() =>
            OnTheFakeAsync(fake => fake.DataLogging().ReadDataLoggingInformation(Side.Left, CancellationToken.None), new DataloggingDevice { RefusesWrites = true }));
        Assert.Throws<InvalidHearingSystemException>(() => ((IHearingSystem)null).DataLogging());
    }
}
