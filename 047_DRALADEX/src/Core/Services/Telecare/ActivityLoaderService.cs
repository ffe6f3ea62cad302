using Component.Telecare.Core.Abstractions;
using DRALADEX.Sidebar.Glue;

namespace DRALADEX.Core.Services.Telecare;

/// <summary>
/// Shows the Telecare loader as the app's loading view.
/// </summary>
public class ActivityLoaderService : IActivityLoaderService
{
    private readonly INativeActivityIndicatorGlue _activityIndicator;

    /// <summary>
    /// Uses the app's loading view.
    /// </summary>
    public ActivityLoaderService(INativeActivityIndicatorGlue activityIndicator)
    {
        _activityIndicator = activityIndicator;
    }

    /// <summary>
    /// Shows the loading view with the message.
    /// </summary>
    public Task ShowLoader(string message)
    {
        _activityIndicator.ShowLoadingView(message);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Hides the loading view.
    /// </summary>
    public Task HideLoader()
    {
        _activityIndicator.DismissLoadingView();
        return Task.CompletedTask;
    }
}
