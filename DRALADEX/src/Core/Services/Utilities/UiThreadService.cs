using Component.Contracts;
using Component.Permission.Maui;

namespace DRALADEX.Core.Services.Utilities;

/// <summary>
/// Runs the components' UI work on the app's main thread.
/// </summary>
public class UiThreadService(IMainThread mainThread) : IUiThreadService
{
    /// <inheritdoc />
    public Task ExecuteOnUiThread(Action action) => mainThread.InvokeOnMainThreadAsync(action);
}
