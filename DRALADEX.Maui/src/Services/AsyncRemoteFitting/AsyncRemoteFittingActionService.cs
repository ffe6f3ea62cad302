using Component.Telecare.AsyncRemoteFitting.Contracts;
using Component.Telecare.Connection.Contracts;
using DRALADEX.Maui.Services.PushNotification;

namespace DRALADEX.Maui.Services.AsyncRemoteFitting;

/// <summary>
/// The app's side of the remote fitting: after it the wearer goes back to the remote control, and
/// an applied fitting no longer has its notification shown.
/// </summary>
internal class AsyncRemoteFittingActionService : IAsyncRemoteFittingActionService
{
    private readonly IUserInterfaceService _userInterfaceService;
    private readonly AsyncRemoteFittingNotifier _asyncRemoteFittingNotifier;

    /// <summary>
    /// Uses the app's way to the remote control and the remote fitting's notifier.
    /// </summary>
    public AsyncRemoteFittingActionService(IUserInterfaceService userInterfaceService, AsyncRemoteFittingNotifier asyncRemoteFittingNotifier)
    {
        _userInterfaceService = userInterfaceService;
        _asyncRemoteFittingNotifier = asyncRemoteFittingNotifier;
    }

    /// <summary>
    /// Opens the remote control as the root page.
    /// </summary>
    public Task NavigateToPostFittingPageAsync() => _userInterfaceService.NavigateToRemoteControl();

    /// <summary>
    /// Removes the notification that announced the now applied fitting.
    /// </summary>
    public Task UpdateFittingCompletedFlagsAsync()
    {
        _asyncRemoteFittingNotifier.CancelNotification();
        return Task.CompletedTask;
    }
}
