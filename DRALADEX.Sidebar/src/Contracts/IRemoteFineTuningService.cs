namespace DRALADEX.Sidebar.Contracts;

/// <summary>
/// Contains methods which are related to remote fine tuning.
/// </summary>
public interface IRemoteFineTuningService
{
    /// <summary>
    /// Navigates to Async Fitting WorkFlow.
    /// </summary>
    Task NavigateToAsyncFittingWorkflow();
}
