using Component.CloudProMobile.CloudProgrammer.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace Component.CloudProMobile.CloudProgrammer.Tests;

public class RemoteFittingNotifierTests
{
    private sealed class Observer(string name, List<string> log) : IRemoteFittingObserver
    {
        public void OnRemoteFittingStarted() => log.Add($"{name} started");

        public Task OnRemoteFittingCompleted()
        {
            log.Add($"{name} completed");
            return Task.CompletedTask;
        }
    }

    [Fact]
    public async Task Observers_AreToldOnceEach_InTheOrderTheyCame_UntilRemoved()
    {
        var services = new ServiceCollection();
        Startup.ConfigureServices(services);
        var notifier = services.BuildServiceProvider().GetRequiredService<IRemoteFittingNotifier>();
        var log = new List<string>();
        var first = new Observer("first", log);
        var second = new Observer("second", log);
        notifier.AddObserver(first);
        notifier.AddObserver(second);
        notifier.AddObserver(first);
        notifier.AddObserver(null);

        notifier.StartRemoteFitting();
        notifier.RemoveObserver(first);
        await notifier.StopRemoteFitting();

        Assert.Equal(new[] { "first started", "second started", "second completed" }, log);
    }
}
