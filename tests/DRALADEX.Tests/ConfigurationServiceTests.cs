using Component.Contracts.Models;
using DRALADEX.Core.Components.Contracts.Services;
using Maui.Essentials.Host;

namespace DRALADEX.Tests;

public class ConfigurationServiceTests
{
    private static readonly ConfigurationKey<List<int>> IntervalsKey = new("Settings", "Intervals", new List<int> { 5 });

    [Fact]
    public async Task SetValue_IsReadBackAndAnnounced_DeleteFallsBackToTheDefault()
    {
        var service = new ConfigurationService(new HostPreferences());
        var announced = new List<List<int>>();
        service.ConfigurationChanged += (_, e) => { if (e.TryGetValue(IntervalsKey, out var value)) announced.Add(value); };

        Assert.Equal(new[] { 5 }, await service.GetConfiguration(IntervalsKey));
        Assert.False(await service.ContainsConfiguration(IntervalsKey));

        await service.SetConfiguration(IntervalsKey, new List<int> { 10, 20 });

        Assert.Equal(new[] { 10, 20 }, await service.GetConfiguration(IntervalsKey));
        Assert.True(await service.ContainsConfiguration(IntervalsKey));

        await service.DeleteConfiguration(IntervalsKey);

        Assert.Equal(new[] { 5 }, await service.GetConfiguration(IntervalsKey));
        Assert.False(await service.ContainsConfiguration(IntervalsKey));
        Assert.Equal(new[] { new List<int> { 10, 20 }, new List<int> { 5 } }, announced);
    }
}
