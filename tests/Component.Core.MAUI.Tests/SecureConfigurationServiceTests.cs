using Component.Contracts.Models;
using Component.Core.MAUI.Services;
using Component.Core.MAUI.Wrappers.SecureStorageWrapper;
using Maui.Essentials.Host;

namespace Component.Core.MAUI.Tests;

public class SecureConfigurationServiceTests
{
    [Fact]
    public async Task SetsGetsAndRemovesValues()
    {
        var configuration = new SecureConfigurationService(new SecureStorageWrapper(new HostSecureStorage()));
        var count = new ConfigurationKey<int>("Test", "Count", 7);
        var name = new ConfigurationKey<string>("Test", "Name");

        Assert.Equal(7, await configuration.GetConfiguration(count));
        await configuration.SetConfiguration(count, 42);
        await configuration.SetConfiguration(name, "left");
        Assert.Equal(42, await configuration.GetConfiguration(count));

        Assert.True(await configuration.RemoveConfiguration(count));
        Assert.False(await configuration.RemoveConfiguration(count));
        Assert.Equal(7, await configuration.GetConfiguration(count));
        await configuration.RemoveAllConfigurations();
        Assert.Null(await configuration.GetConfiguration(name));
    }
}
