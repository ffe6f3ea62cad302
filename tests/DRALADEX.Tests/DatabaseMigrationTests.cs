using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using DRALADEX.Core.Services.DBUpdate;
using Maui.Essentials.Host;

namespace DRALADEX.Tests;

public class DatabaseMigrationTests
{
    [Fact]
    public void FreshDatabase_Update_ThenTheStartStoresTheInstalledVersion()
    {
        var path = Path.Combine(Directory.CreateTempSubdirectory("draladex-db-").FullName, "DRALADEX_DB.db");
        var versionTracking = new HostVersionTracking(new HostAppInfo { Version = new Version(2, 3) });
        var database = new FoundationDatabase(path);
        var repository = new FoundationConfigurationRepository(database);
        var configuration = new FoundationConfigurationManager(repository);

        new DbUpdateService(database, repository).Update();

        Assert.Equal(string.Empty, configuration.AppVersion);
        if (!configuration.AppVersion.Equals(versionTracking.CurrentVersion, StringComparison.CurrentCulture))
        {
            configuration.AppVersion = versionTracking.CurrentVersion;
            configuration.DatabaseVersion = versionTracking.CurrentVersion;
        }

        var reopened = new FoundationConfigurationManager(new FoundationConfigurationRepository(new FoundationDatabase(path)));
        Assert.Equal("2.3", reopened.AppVersion);
        Assert.Equal("2.3", reopened.DatabaseVersion);
    }
}
