using System.Drawing;
using Component.Contracts.Models;
using Component.Core.Navigation;
using Component.Core.Repositories;
using Component.Core.Services;

namespace Component.Core.Tests;

public class ServicesTests
{
    [Fact]
    public async Task TaskService_RunsWorkAndWaitsForAsyncWork()
    {
        var service = new TaskService();
        var done = false;

        await service.Run(async () => { await service.Delay(50); done = true; });
        var result = await service.Run(() => Task.FromResult(7));

        Assert.True(done);
        Assert.Equal(7, result);
    }

    [Fact]
    public void TimerFactory_SharesOneTimerPerScope()
    {
        var factory = new TimerFactory();

        Assert.Same(factory.GetTimer("sync"), factory.GetTimer("sync"));
        Assert.NotSame(factory.GetTimer("sync"), factory.GetTimer("purge"));
        Assert.NotSame(factory.GetTimer(), factory.GetTimer());
    }

    [Fact]
    public async Task ColorRepository_ReadsASetColourWithAFreshKey_AndTheDefaultOtherwise()
    {
        var repository = new ColorRepository();
        await repository.Set(new ColorKey("Consent", "Accent", Color.Black), Color.Red);

        Assert.Equal(Color.Red, await repository.Retrieve(new ColorKey("Consent", "Accent", Color.Black)));
        Assert.Equal(Color.Blue, await repository.Retrieve(new ColorKey("Consent", "Text", Color.Blue)));
    }

    [Fact]
    public void NavigationParameters_KeepTheFirstValueAndTypedLookups()
    {
        var parameters = new NavigationParameters();

        Assert.True(parameters.Add("id", 5));
        Assert.False(parameters.Add("id", 6));
        Assert.Equal(5, parameters.GetValue<int>("id"));
        Assert.Null(parameters.GetValue<string>("id"));
        Assert.False(parameters.TryGetValue<string>("id", out _));
        Assert.True(parameters.TryGetValue<int>("id", out var id) && id == 5);
        Assert.Equal(new[] { "id" }, parameters.Keys);
    }
}
