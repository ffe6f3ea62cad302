using DRALADEX.Core.Services.Notifications;
using DRALADEX.Sidebar.Glue;
using DRALADEX.Sidebar.Models;
using DRALADEX.Sidebar.Models.Builders;
using RENBEVIA.Foundation.Audio.Abstractions.Exception;

namespace DRALADEX.Maui;

/// <summary>
/// Shows the sidebar's dialogs through the app's notification helper.
/// </summary>
public class NotificationHelperGlue(INotificationHelper notificationHelper) : INotificationHelperGlue
{
    /// <inheritdoc />
    public Task ShowConfirmDialog(Dialog dialog) => notificationHelper.ShowConfirmDialog(dialog);

    /// <inheritdoc />
    public Task ShowConfirmCancelInlineDialog(Dialog dialog, bool shouldShowInlineWarningIcon = false) =>
        notificationHelper.ShowConfirmDialog(dialog);

    /// <inheritdoc />
    public DialogBuilder CreateDialogBuilder() => notificationHelper.CreateDialogBuilder();

    /// <inheritdoc />
    public Task DisplayToneStatusErrorAsync(ToneStatusException toneStatusException) =>
        notificationHelper.ShowConfirmDialog(notificationHelper.CreateDialogBuilder().WithMessage(toneStatusException.Message).Build());
}
