using Microsoft.Maui.Dispatching;

namespace Telecare.Tests;

/// <summary>
/// Runs dispatched work at once on the calling thread, so pages can be built in tests.
/// </summary>
public class InlineDispatcher : IDispatcher, IDispatcherProvider
{
    public bool IsDispatchRequired => false;

    public IDispatcher GetForCurrentThread() => this;

    public bool Dispatch(Action action)
    {
        action();
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action) => Dispatch(action);

    public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
}
