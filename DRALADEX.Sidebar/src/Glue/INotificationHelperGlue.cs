using DRALADEX.Sidebar.Models;
using DRALADEX.Sidebar.Models.Builders;
using RENBEVIA.Foundation.Audio.Abstractions.Exception;

namespace DRALADEX.Sidebar.Glue;

/// <summary>
/// Glue interface to show a native dialog.
/// </summary>
public interface INotificationHelperGlue
{
    /// <summary>
    /// Method to show a native dialog.
    /// </summary>
    /// <param name="dialog">Dialog data.</param>
    Task ShowConfirmDialog(Dialog dialog);

    ///<summary>
    /// Method to show a native inline alert.
    /// </summary>
    /// <param name="dialog">Dialog data.</param>
    /// <param name="shouldShowInlineWarningIcon">Whether to show warning icon.</param>
    Task ShowConfirmCancelInlineDialog(Dialog dialog, bool shouldShowInlineWarningIcon = false);

    /// <summary>
    /// Method to build a native dialog builder object.
    /// </summary>
    DialogBuilder CreateDialogBuilder();

    /// <summary>
    /// Handles the ToneStatusException and displays appropriate native error dialogs. This method is platform-specific.
    /// </summary>
    /// <param name="toneStatusException">The ToneStatusException containing the specific error information.</param>
    /// <returns>A task representing the asynchronous operation to display the error dialog.</returns>
    Task DisplayToneStatusErrorAsync(ToneStatusException toneStatusException);
}
