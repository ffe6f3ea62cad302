namespace Component.Telecare.Connection.Contracts;

/// <summary>
/// Implemented by the app: the loading view and the way to the remote control.
/// </summary>
public interface IUserInterfaceService
{
    /// <summary>
    /// Shows the loading view with the text of the localization key.
    /// </summary>
    Task ShowLoadingView(string localizationKey);

    Task DismissLoadingView();

    Task NavigateToRemoteControl();
}
