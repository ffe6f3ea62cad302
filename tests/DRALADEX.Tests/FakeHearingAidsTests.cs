using Component.HearingAidConnection.Abstractions;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Persistency.Entities;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using DRALADEX.Host;
using DRALADEX.Maui.Tests;
using DRALADEX.Maui.Views.Home;
using DRALADEX.Navigation.Contracts;
using Newtonsoft.Json.Linq;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Tests;

/// <summary>
/// The started app's fake hearing aids page with the fakes connected: the brand, the platform, the
/// SQL box and the control panel, each written to the fakes' rows, the outcome shown in the app's alert.
/// </summary>
[Collection(nameof(StartedApp))]
public class FakeHearingAidsTests(StartedApp app)
{
    private async Task<FakeHearingAidsViewModel> OpenAsync()
    {
        await app.WaitForPageAsync<HomePage>();
        await app.Platform.NavigateAsync(DraladexViewPaths.FakeHearingAidsPage);
        var page = (FakeHearingAidsViewModel)(await app.WaitForPageAsync<FakeHearingAidsPage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(!page.IsBusy));
        return page;
    }

    private async Task BackHomeAsync()
    {
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<Component.Contracts.INavigationService>().GoBackAsync());
        await app.WaitForPageAsync<HomePage>();
    }

    private static Task WaitForAlertAsync(string text) =>
        StartedApp.WaitAsync(() => Task.FromResult(HostAlerts.Shown.Any(shown => shown.Contains(text))));

    [Fact]
    public async Task WithAConnectedFake_TheAppsBrandIsSelected_AndSetBrandRewritesBothSides()
    {
        var brand = BasicLocator.CurrentBasic.Resolve<IFoundationConfigurationManager>().AppBrand;
        var viewModel = await OpenAsync();
        await StartedApp.WaitAsync(() => Task.FromResult(viewModel.SelectedBrand == brand.ToString()));
        Assert.True(viewModel.HasFakeHearingSystem);
        Assert.NotNull(viewModel.HearingAidControl);

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => viewModel.UpdateHearingSystemBrandsCommand.ExecuteAsync(null));

        var infos = await BasicLocator.CurrentBasic.Resolve<IDatabaseFacade>().AllAsync<DiscoveryInformationEntity>();
        Assert.Equal(2, infos.Count);
        Assert.All(infos, info => Assert.Equal(brand, info.Brand));
        await WaitForAlertAsync($"Set the brand to {brand} on 2 hearing aid(s)");
        Assert.False(viewModel.IsBusy);
        await BackHomeAsync();
    }

    [Fact]
    public async Task SetPlatform_WithAnUnknownName_IsReportedWithoutWriting()
    {
        var platforms = (await BasicLocator.CurrentBasic.Resolve<IDatabaseFacade>().AllAsync<PlatformEntity>()).Select(entity => entity.Platform).ToList();
        var viewModel = await OpenAsync();

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
        {
            viewModel.SelectedPlatform = "Atlantis";
            return viewModel.UpdateHearingSystemPlatformsCommand.ExecuteAsync(null);
        });

        await WaitForAlertAsync("Could nor parse platform");
        Assert.Equal(platforms, (await BasicLocator.CurrentBasic.Resolve<IDatabaseFacade>().AllAsync<PlatformEntity>()).Select(entity => entity.Platform));
        await BackHomeAsync();
    }

    [Fact]
    public async Task ExecuteSql_ShowsTheRowsOfTheStatementAsJson()
    {
        var database = BasicLocator.CurrentBasic.Resolve<IDatabaseFacade>();
        var infos = await database.AllAsync<DiscoveryInformationEntity>();
        var viewModel = await OpenAsync();
        try
        {
            await ExecuteAsync(viewModel, "UPDATE DiscoveryInformationEntity SET Name = 'Renamed'");
            Assert.Equal("[]", viewModel.SqlResult);
            await ExecuteAsync(viewModel, "SELECT Name, IsAddressValid FROM DiscoveryInformationEntity");

            var rows = JArray.Parse(viewModel.SqlResult);
            Assert.Equal(2, rows.Count);
            Assert.All(rows, row => Assert.Equal("Renamed", (string)row["Name"]));
            Assert.All(rows, row => Assert.Equal(1, (long)row["IsAddressValid"]));
        }
        finally
        {
            foreach (var info in infos)
            {
                await database.UpdateAsync(info);
            }

            await BackHomeAsync();
        }
    }

    [Fact]
    public async Task ControlPanel_WritesConnectionStatusAndBatteryOfEachSideToTheFake()
    {
        var fake = BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem;
        var control = (await OpenAsync()).HearingAidControl;
        var batteryRight = control.SelectedBatteryPercentageRight;
        var written = batteryRight == 30 ? 40 : 30;
        try
        {
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
            {
                control.SelectedConnectionStatusLeft = nameof(ConnectionStatus.Disconnected);
                control.SelectedBatteryPercentageRight = written;
            });

            Assert.Equal((ConnectionStatus.Disconnected, ConnectionStatus.Connected), (fake.DeviceState().GetConnectionStatus(Side.Left), fake.DeviceState().GetConnectionStatus(Side.Right)));
            Assert.Equal(nameof(ConnectionStatus.Disconnected), control.SelectedConnectionStatusLeft);
            await StartedApp.WaitAsync(async () => (await fake.GetExtension<IBatteryExtension>().GetBatteryLevelAsync(Side.Right, CancellationToken.None)).Percentage == written);
            Assert.Equal(written, control.SelectedBatteryPercentageRight);
            Assert.NotEqual(control.SelectedBatteryPercentageRight, control.SelectedBatteryPercentageLeft);
        }
        finally
        {
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
            {
                control.SelectedConnectionStatusLeft = nameof(ConnectionStatus.Connected);
                control.SelectedBatteryPercentageRight = batteryRight;
            });
            await BackHomeAsync();
        }
    }

    private Task ExecuteAsync(FakeHearingAidsViewModel viewModel, string sql) => app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
    {
        viewModel.SqlQuery = sql;
        return viewModel.ExecuteSqlCommand.ExecuteAsync(null);
    });
}
