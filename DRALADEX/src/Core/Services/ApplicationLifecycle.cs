using Component.Contracts;
using Component.Contracts.Models;

namespace DRALADEX.Core.Services;

/// <summary>
/// Tells the app's services when the app starts, goes to sleep and resumes.
/// </summary>
public class ApplicationLifecycle : IApplicationLifecycle
{
    /// <inheritdoc />
    public event EventHandler<LifecycleState> LifecycleStateChanged;

    /// <summary>
    /// The app has started.
    /// </summary>
    public void OnStart() => LifecycleStateChanged?.Invoke(this, LifecycleState.Start);

    /// <summary>
    /// The app went to the background.
    /// </summary>
    public void OnSleep() => LifecycleStateChanged?.Invoke(this, LifecycleState.Sleep);

    /// <summary>
    /// The app came back to the foreground.
    /// </summary>
    public void OnResume() => LifecycleStateChanged?.Invoke(this, LifecycleState.Resume);
}
