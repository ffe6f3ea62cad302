/*
 * Forwards each IMainThread overload to MAUI's static MainThread.InvokeOnMainThreadAsync;
 * PermissionBase registers this as a singleton. The two Func<Task> overloads await the inner task,
 * so the returned task finishes only when the asynchronous work itself has finished.
 */
using System.Diagnostics.CodeAnalysis;

namespace Component.Permission.Maui;

[ExcludeFromCodeCoverage]
public class MainThreadImplementations : IMainThread
{
    public Task InvokeOnMainThreadAsync(Action action)
    {
        return Microsoft.Maui.ApplicationModel.MainThread.InvokeOnMainThreadAsync(action);
    }

    public Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
    {
        return Microsoft.Maui.ApplicationModel.MainThread.InvokeOnMainThreadAsync(func);
    }

    public async Task InvokeOnMainThreadAsync(Func<Task> funcTask)
    {
        await Microsoft.Maui.ApplicationModel.MainThread.InvokeOnMainThreadAsync(funcTask);
    }

    public async Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask)
    {
        return await Microsoft.Maui.ApplicationModel.MainThread.InvokeOnMainThreadAsync(funcTask);
    }
}
