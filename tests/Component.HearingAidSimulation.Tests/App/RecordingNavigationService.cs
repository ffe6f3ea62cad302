using Component.Contracts;
using Component.Contracts.Models;

namespace Component.HearingAidSimulation.Tests.App;

/// <summary>
/// Records the root views the app sets.
/// </summary>
internal sealed class RecordingNavigationService : INavigationService
{
    public List<string> RootViews { get; } = new();

    public Task SetRootView(string viewPath, INavigationParameters parameters = null)
    {
        lock (RootViews)
        {
            RootViews.Add(viewPath);
        }

        return Task.CompletedTask;
    }

    public Task NavigateAsync(string viewPath, INavigationParameters parameters = null) => throw new NotSupportedException();

    public Task GoBackAsync() => throw new NotSupportedException();

    public Task<bool> IsPageOnNavigationStack(string viewPath) => throw new NotSupportedException();

    public Task GoBackToPageAsync(string viewPath, INavigationParameters parameters = null) => throw new NotSupportedException();

    public Task PopToRootAsync() => throw new NotSupportedException();
}
