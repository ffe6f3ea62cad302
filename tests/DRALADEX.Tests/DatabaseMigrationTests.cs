using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using DRALADEX.Maui.Tests;
using Microsoft.Maui.ApplicationModel;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Tests;

/// <summary>
/// The database migration of the started app's first start on a fresh app-data folder.
/// </summary>
[Collection(nameof(StartedApp))]
public class DatabaseMigrationTests(StartedApp app)
{
    [Fact]
    public async Task FirstStart_StoresTheInstalledVersion_AsAppAndDatabaseVersion()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var installed = BasicLocator.CurrentBasic.Resolve<IVersionTracking>().CurrentVersion;
        var configuration = BasicLocator.CurrentBasic.Resolve<IFoundationConfigurationManager>();

        Assert.False(string.IsNullOrEmpty(installed));
        Assert.Equal((installed, installed), (configuration.AppVersion, configuration.DatabaseVersion));
    }
}
