using Component.Contracts;
using Component.Contracts.Models;
using DRALADEX.Maui.Tests;
using RENBEVIA.Foundation.Locator.Basic;

namespace Component.Core.MAUI.Tests;

[Collection(nameof(StartedApp))]
public class SecureConfigurationServiceTests(StartedApp app)
{
    [Fact]
    public async Task SetsGetsAndRemovesValues()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var configuration = BasicLocator.CurrentBasic.Resolve<ISecureConfigurationService>();
        var count = new ConfigurationKey<int>("Test", "Count", 7);
        var name = new ConfigurationKey<string>("Test", "Name");
        try
        {
            Assert.Equal(7, await configuration.GetConfiguration(count));
            await configuration.SetConfiguration(count, 42);
            await configuration.SetConfiguration(name, "left");
            Assert.Equal(42, await configuration.GetConfiguration(count));
            Assert.Equal("left", await configuration.GetConfiguration(name));

            Assert.True(await configuration.RemoveConfiguration(count));
            Assert.False(await configuration.RemoveConfiguration(count));
            Assert.Equal(7, await configuration.GetConfiguration(count));
        }
        finally
        {
            await configuration.RemoveConfiguration(name);
        }
    }
}
