using Component.Contracts;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The started app's core services that the other tests do not reach: timers by scope and
/// a token asked for a scope that has no provider.
/// </summary>
[Collection(nameof(StartedApp))]
public class CoreServicesTests
{
    [Fact]
    public async Task TimersOfOneScopeAreOne_AndElapse_AndATokenOfAScopeWithoutProviderIsRefused()
    {
        var timers = BasicLocator.CurrentBasic.Resolve<ITimerFactory>();
        var timer = timers.GetTimer("readout");
        Assert.Same(timer, timers.GetTimer("readout"));
        Assert.NotSame(timers.GetTimer(), timers.GetTimer());

        var elapsed = new TaskCompletionSource();
        timer.Elapsed += (_, _) => elapsed.TrySetResult();
        timer.Interval = 20;
        timer.AutoReset = false;
        timer.Start();
        await elapsed.Task.WaitAsync(TimeSpan.FromSeconds(5));
        timer.Close();

        await Assert.ThrowsAsync<ArgumentException>(() => BasicLocator.CurrentBasic.Resolve<IAuthenticationService>().GetToken("NoSuchScope"));
    }
}
