using Component.HaDataProvider.Abstractions;
using Component.HaDataProvider.Tests.App;
using Component.HearingAidSimulation.Abstraction;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiAccessLayer;
using FapiAccessLayer.ProductFapiConfiguration.Datalogging;
using FapiAccessLayer.ProductFapiService.Datalogging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Exceptions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using RENBEVIA.Foundation.TaskExtension;

namespace Component.HaDataProvider.Tests;

public class DataLoggingReadoutTests
{
    /// <summary>
    /// The fake hearing system, with the device's FAPI link in place of the simulation's when one is
    /// given, and the data logging extension built by the registered factory, as the SDK's hearing
    /// system builds its extensions.
    /// </summary>
    private static async Task<IHearingSystem> FakeWith(HaDataProviderApp app, DataloggingDevice device = null)
    {
        var fake = (IFakeBleHearingSystem)await app.ConnectFakeAsync();
        if (device != null)
        {
            fake.AddExtension<IFapiExtension, DataloggingDevice>(device);
        }

        fake.AddExtension<IDataLoggingExtension, IDataLoggingExtension>(app.Get<IExtensionFactory<IDataLoggingExtension>>().GetExtension(fake));
        return fake;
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
        using var app = new HaDataProviderApp();
        var device = DeviceWithFullLog();
        var fake = await FakeWith(app, device);

        var result = await fake.DataLogging().ReadDataLoggingInformation(Side.Left, CancellationToken.None);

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
        using var app = new HaDataProviderApp();
        var device = DeviceWithFullLog();
        device.Version = new Version(16, 3);
        var fake = await FakeWith(app, device);

        var result = await fake.DataLogging().ReadDataLoggingInformation(Side.Right, CancellationToken.None);

        Assert.Empty(device.Received.Data);
        Assert.Empty(result);
    }

    [Fact]
    public async Task Readout_of_hearing_aids_without_the_Datalogging_service_reports_nothing()
    {
        using var app = new HaDataProviderApp();
        var fake = await FakeWith(app);

        Assert.Empty(await fake.DataLogging().ReadDataLoggingInformation(Side.Left, CancellationToken.None));
    }

    [Fact]
    public async Task Readout_whose_write_the_device_refuses_ends_in_a_timeout()
    {
        using var app = new HaDataProviderApp();
        var fake = await FakeWith(app, new DataloggingDevice { RefusesWrites = true });

        await Assert.ThrowsAsync<OperationExceededTimeoutException>(() => fake.DataLogging().ReadDataLoggingInformation(Side.Left, CancellationToken.None));
        Assert.Throws<InvalidHearingSystemException>(() => ((IHearingSystem)null).DataLogging());
    }
}
