using Component.Contracts;
using Component.Telecare.Core.Abstractions;
using Component.Telecare.Core.Abstractions.Models;
using Component.Telecare.Core.Services;

namespace DRALADEX.Core.Services.Telecare;

/// <summary>
/// Shows the Telecare components' dialogs as the app's alerts. A dialog with a cancel text has two
/// buttons; a cancelable or timed dialog stops being waited for when it is cancelled or its time is up.
/// </summary>
public class TelecareDialogService : IDialogService
{
    private readonly IAlertService _alertService;
    private TaskCompletionSource<bool> _currentDialog;

    /// <summary>
    /// Uses the app's alerts.
    /// </summary>
    public TelecareDialogService(IAlertService alertService)
    {
        _alertService = alertService;
    }

    /// <inheritdoc />
    public IDialogBuilder CreateDialog() => new DialogBuilder();

    /// <summary>
    /// Shows the dialog; true when the user chose its confirm button.
    /// </summary>
    public Task<bool> ShowDialog(Dialog dialog) =>
        _alertService.CreateAlert(dialog.Message, dialog.Title ?? string.Empty, dialog.ConfirmButtonText ?? string.Empty,
            dialog.CancelButtonText ?? string.Empty, dialog.Icon ?? string.Empty);

    /// <summary>
    /// Shows the dialog until the user answers it or it is cancelled.
    /// </summary>
    public async Task ShowCancelableConfirmDialog(Dialog dialog)
    {
        var current = new TaskCompletionSource<bool>();
        _currentDialog = current;
        await Task.WhenAny(ShowDialog(dialog), current.Task);
    }

    /// <summary>
    /// Shows the dialog until the user answers it, the time is up or it is cancelled.
    /// </summary>
    public async Task ShowAutoTimeoutDialog(Dialog dialog, TimeSpan timeout)
    {
        var current = new TaskCompletionSource<bool>();
        _currentDialog = current;
        await Task.WhenAny(ShowDialog(dialog), current.Task, Task.Delay(timeout));
    }

    /// <summary>
    /// Stops waiting for the cancelable or timed dialog shown last.
    /// </summary>
    public Task CancelCurrentDialog()
    {
        _currentDialog?.TrySetResult(false);
        return Task.CompletedTask;
    }
}
