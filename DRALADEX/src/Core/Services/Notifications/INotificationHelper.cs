using DRALADEX.Sidebar.Models;
using DRALADEX.Sidebar.Models.Builders;

namespace DRALADEX.Core.Services.Notifications;

/// <summary>
/// Shows the app's dialogs.
/// </summary>
public interface INotificationHelper
{
    /// <summary>
    /// Starts a dialog with the app's texts.
    /// </summary>
    DialogBuilder CreateDialogBuilder();

    /// <summary>
    /// Shows the dialog with its confirm button.
    /// </summary>
    Task ShowConfirmDialog(Dialog dialog);

    /// <summary>
    /// Shows the dialog and completes once the user has answered it.
    /// </summary>
    Task ShowConfirmDialogAndWait(Dialog dialog);

    /// <summary>
    /// Shows a message beside an illustration.
    /// </summary>
    Task ShowImageDialog(string message, string iconName);
}
