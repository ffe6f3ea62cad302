using Component.AudioVideoCall.Services.ApplicationContext;
using Component.Contracts;
using Component.Contracts.Models;

namespace DRALADEX.Core.Services.ApplicationContext;

/// <summary>
/// The app counts as started once its lifecycle reported a start or a resume, that is once the
/// app itself, not only a push, brought it up.
/// </summary>
public class ApplicationStartupConditionProvider : IApplicationStartupConditionProvider
{
    /// <summary>
    /// Follows the app's lifecycle.
    /// </summary>
    public ApplicationStartupConditionProvider(IApplicationLifecycle applicationLifecycle)
    {
        applicationLifecycle.LifecycleStateChanged += OnLifecycleStateChanged;
    }

    /// <summary>
    /// Whether the app was started.
    /// </summary>
    public bool IsAppStarted { get; private set; }

    private void OnLifecycleStateChanged(object sender, LifecycleState lifecycleState)
    {
        if (lifecycleState is LifecycleState.Start or LifecycleState.Resume)
        {
            IsAppStarted = true;
        }
    }
}
