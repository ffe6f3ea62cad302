using Component.Contracts;
using Component.Contracts.Models;
using DRALADEX.Maui.Tests;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Tests;

/// <summary>
/// The started app's configuration service, kept in the host's preferences.
/// </summary>
[Collection(nameof(StartedApp))]
public class ConfigurationServiceTests(StartedApp app)
{
    [Fact]
    public async Task SetValue_IsReadBackAndAnnounced_DeleteFallsBackToTheDefault()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var intervalsKey = new ConfigurationKey<List<int>>("Settings", $"Intervals{Guid.NewGuid():N}", new List<int> { 5 });
        var service = BasicLocator.CurrentBasic.Resolve<IConfigurationService>();
        var announced = new List<List<int>>();
        service.ConfigurationChanged += (_, e) => { if (e.TryGetValue(intervalsKey, out var value)) announced.Add(value); };

        Assert.Equal(new[] { 5 }, await service.GetConfiguration(intervalsKey));
        Assert.False(await service.ContainsConfiguration(intervalsKey));

        await service.SetConfiguration(intervalsKey, new List<int> { 10, 20 });

        Assert.Equal(new[] { 10, 20 }, await service.GetConfiguration(intervalsKey));
        Assert.True(await service.ContainsConfiguration(intervalsKey));

        await service.DeleteConfiguration(intervalsKey);

        Assert.Equal(new[] { 5 }, await service.GetConfiguration(intervalsKey));
        Assert.False(await service.ContainsConfiguration(intervalsKey));
        Assert.Equal(new[] { new List<int> { 10, 20 }, new List<int> { 5 } }, announced);
    }
}
