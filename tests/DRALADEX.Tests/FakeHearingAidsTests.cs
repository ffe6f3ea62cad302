using Component.HearingAidConnection.Models;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Persistency.Entities;
using DRALADEX.Core.DebugPages.Contracts;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Tests.App;
using Newtonsoft.Json.Linq;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Tests;

public class FakeHearingAidsTests
{
    [Fact]
    public async Task SwitchingTheFakesOnAndOff_PublishesAndWithdrawsThem_AndStoresTheSetting()
    {
        using var app = new DebugPagesApp();
        var viewModel = app.Resolve<FakeHearingAidsViewModel>();

        viewModel.FakeHearingSystemAvailable = true;
        await Wait.Until(() => app.Configuration.Values.TryGetValue(ConfigurationKeys.FakeHearingSystemEnabled.Id, out var on) && (bool)on);
        Assert.Single(FakeHearingSystems.FakeBleHearingSystems);
        Assert.True(viewModel.FakeHearingSystemNotConnected);
        Assert.Null(viewModel.HearingAidControl);

        viewModel.FakeHearingSystemAvailable = false;
        await Wait.Until(() => !(bool)app.Configuration.Values[ConfigurationKeys.FakeHearingSystemEnabled.Id]);
        Assert.Null(FakeHearingSystems.FakeBleHearingSystems);
        Assert.False(viewModel.IsBusy);
    }

    [Fact]
    public async Task WithAConnectedFake_TheDefaultBrandIsSelected_AndSetBrandRewritesBothSides()
    {
        using var app = new DebugPagesApp();
        await app.ConnectAsync();
        var viewModel = app.Resolve<FakeHearingAidsViewModel>();
        await Wait.Until(() => viewModel.SelectedBrand == Brand.QuabetixNeckbandMatrix.ToString());
        Assert.True(viewModel.HasFakeHearingSystem);
        Assert.NotNull(viewModel.HearingAidControl);

        await viewModel.UpdateHearingSystemBrandsCommand.ExecuteAsync(null);

        var infos = await app.Resolve<IDatabaseFacade>().AllAsync<DiscoveryInformationEntity>();
        Assert.Equal(2, infos.Count);
        Assert.All(infos, info => Assert.Equal(Brand.QuabetixNeckbandMatrix, info.Brand));
        Assert.Equal(("Success", "Set the brand to QuabetixNeckbandMatrix on 2 hearing aid(s)"), app.Glue.Notifications.Single());
        Assert.False(viewModel.IsBusy);
    }

    [Fact]
    public async Task SetPlatform_RewritesThePlatform_AndAnUnknownNameIsReportedWithoutWriting()
    {
        using var app = new DebugPagesApp();
        await app.ConnectAsync();
        var viewModel = app.Resolve<FakeHearingAidsViewModel>();

        viewModel.SelectedPlatform = "Atlantis";
        await viewModel.UpdateHearingSystemPlatformsCommand.ExecuteAsync(null);
        viewModel.SelectedPlatform = nameof(Platform.HIC3);
        await viewModel.UpdateHearingSystemPlatformsCommand.ExecuteAsync(null);

        Assert.Equal(("Error", "Could nor parse platform"), app.Glue.Notifications[0]);
        Assert.All(await app.Resolve<IDatabaseFacade>().AllAsync<PlatformEntity>(), entity => Assert.Equal(Platform.HIC3, entity.Platform));
        Assert.Equal("Set the platform to HIC3 on 2 hearing aid(s)", app.Glue.Notifications[1].Message);
    }

    [Fact]
    public async Task ExecuteSql_ShowsTheRowsOfTheStatementAsJson()
    {
        using var app = new DebugPagesApp();
        await app.ConnectAsync();
        var viewModel = app.Resolve<FakeHearingAidsViewModel>();

        viewModel.SqlQuery = "UPDATE DiscoveryInformationEntity SET Name = 'Renamed'";
        await viewModel.ExecuteSqlCommand.ExecuteAsync(null);
        Assert.Equal("[]", viewModel.SqlResult);
        viewModel.SqlQuery = "SELECT Name, IsAddressValid FROM DiscoveryInformationEntity";
        await viewModel.ExecuteSqlCommand.ExecuteAsync(null);

        var rows = JArray.Parse(viewModel.SqlResult);
        Assert.Equal(2, rows.Count);
        Assert.All(rows, row => Assert.Equal("Renamed", (string)row["Name"]));
        Assert.All(rows, row => Assert.Equal(1, (long)row["IsAddressValid"]));
    }

    [Fact]
    public async Task ControlPanel_WritesConnectionStatusAndBatteryOfEachSideToTheFake()
    {
        using var app = new DebugPagesApp();
        var fake = await app.ConnectAsync();
        var control = app.Resolve<FakeHearingAidsViewModel>().HearingAidControl;

        control.SelectedConnectionStatusLeft = nameof(ConnectionStatus.Disconnected);
        control.SelectedBatteryPercentageRight = 30;

        Assert.Equal(ConnectionStatus.Disconnected, fake.DeviceState().GetConnectionStatus(Side.Left));
        Assert.Equal(ConnectionStatus.Connected, fake.DeviceState().GetConnectionStatus(Side.Right));
        Assert.Equal(nameof(ConnectionStatus.Disconnected), control.SelectedConnectionStatusLeft);
        await Wait.Until(() => control.SelectedBatteryPercentageRight == 30);
        Assert.NotEqual(30, control.SelectedBatteryPercentageLeft);
    }
}
