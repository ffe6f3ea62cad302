namespace Component.Telecare.AsyncRemoteFitting.Models;

/// <summary>
/// Where the remote fitting flow was opened from.
/// </summary>
public enum NavigationSource
{
    Notification,
    AppLink,
    InSettings
}
