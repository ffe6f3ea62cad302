using Component.Telecare.Core.Abstractions.Models;

namespace Component.Telecare.Core.Abstractions;

/// <summary>
/// Builds and shows the Telecare dialogs.
/// </summary>
public interface IDialogService
{
    /// <summary>
    /// A builder for a new dialog.
    /// </summary>
    IDialogBuilder CreateDialog();

    /// <summary>
    /// Shows the dialog; true when the user confirmed it.
    /// </summary>
    Task<bool> ShowDialog(Dialog dialog);

    /// <summary>
    /// Shows the dialog until the user dismisses it or it is cancelled.
    /// </summary>
    Task ShowCancelableConfirmDialog(Dialog dialog);

    /// <summary>
    /// Shows the dialog and closes it after the timeout.
    /// </summary>
    Task ShowAutoTimeoutDialog(Dialog dialog, TimeSpan timeout);

    /// <summary>
    /// Closes the dialog shown.
    /// </summary>
    Task CancelCurrentDialog();
}
