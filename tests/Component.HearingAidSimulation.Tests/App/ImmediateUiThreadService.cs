using Component.Contracts;

namespace Component.HearingAidSimulation.Tests.App;

/// <summary>
/// Runs UI work on the calling thread.
/// </summary>
internal sealed class ImmediateUiThreadService : IUiThreadService
{
    public Task ExecuteOnUiThread(Action action)
    {
        action();
        return Task.CompletedTask;
    }
}
