using Component.Contracts;
using DRALADEX.Sidebar.Models;
using DRALADEX.Sidebar.Models.Builders;

namespace DRALADEX.Core.Services.Notifications;

/// <summary>
/// Shows the app's dialogs as alerts and runs the action of the button the user chose.
/// </summary>
public class NotificationHelper(ILocalizationService localizationService, IAlertService alertService) : INotificationHelper
{
    /// <inheritdoc />
    public DialogBuilder CreateDialogBuilder() => new(localizationService);

    /// <inheritdoc />
    public Task ShowConfirmDialog(Dialog dialog)
    {
        _ = ShowAndRunActionAsync(dialog);
        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public Task ShowConfirmDialogAndWait(Dialog dialog) => ShowAndRunActionAsync(dialog);

    /// <inheritdoc />
    public Task ShowImageDialog(string message, string iconName) =>
        ShowAndRunActionAsync(new Dialog { Message = message, IconName = iconName });

    private async Task ShowAndRunActionAsync(Dialog dialog)
    {
        var confirmed = await alertService.CreateAlert(dialog.Message, dialog.Title ?? string.Empty,
            dialog.ConfirmButtonText ?? string.Empty, dialog.CancelButtonText ?? string.Empty, dialog.IconName ?? string.Empty);
        (confirmed ? dialog.ConfirmAction : dialog.CancelAction)?.Invoke();
    }
}
