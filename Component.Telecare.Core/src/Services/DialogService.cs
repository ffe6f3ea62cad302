using Component.Contracts;
using Component.Telecare.Core.Abstractions;
using Component.Telecare.Core.Abstractions.Models;

namespace Component.Telecare.Core.Services;

/// <summary>
/// Shows the Telecare dialogs as the app's alerts: the title, the message (with the second message
/// under it), the confirm button and, when the dialog has one, the cancel button. One dialog is
/// current at a time; cancelling it answers it as not confirmed.
/// </summary>
public class DialogService : IDialogService
{
    private readonly IAlertService _alertService;
    private readonly object _gate = new();
    private TaskCompletionSource<bool> _currentDialog;

    /// <summary>
    /// Shows the dialogs through the app's alerts.
    /// </summary>
    public DialogService(IAlertService alertService)
    {
        _alertService = alertService;
    }

    /// <inheritdoc />
    public IDialogBuilder CreateDialog() => new DialogBuilder();

    /// <inheritdoc />
    public Task<bool> ShowDialog(Dialog dialog) => Show(dialog);

    /// <summary>
    /// Shows the dialog and returns once it is shown; the user's dismissal or
    /// <see cref="CancelCurrentDialog"/> closes it.
    /// </summary>
    public Task ShowCancelableConfirmDialog(Dialog dialog)
    {
        _ = Show(dialog);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Shows the dialog until the user dismisses it or the timeout passes, whichever comes first.
    /// </summary>
    public async Task ShowAutoTimeoutDialog(Dialog dialog, TimeSpan timeout)
    {
        var answer = Show(dialog);
        if (await Task.WhenAny(answer, Task.Delay(timeout)) != answer)
        {
            await CancelCurrentDialog();
        }
    }

    /// <summary>
    /// Closes the current dialog as not confirmed; nothing happens when no dialog is open.
    /// </summary>
    public Task CancelCurrentDialog()
    {
        TaskCompletionSource<bool> current;
        lock (_gate)
        {
            current = _currentDialog;
            _currentDialog = null;
        }

        current?.TrySetResult(false);
        return Task.CompletedTask;
    }

    private Task<bool> Show(Dialog dialog)
    {
        var shown = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        lock (_gate)
        {
            _currentDialog = shown;
        }

        _ = AnswerAsync(dialog, shown);
        return shown.Task;
    }

    private async Task AnswerAsync(Dialog dialog, TaskCompletionSource<bool> shown)
    {
        var message = string.IsNullOrEmpty(dialog.SecondMessage) ? dialog.Message : $"{dialog.Message}\n{dialog.SecondMessage}";
        try
        {
            var confirmed = await _alertService.CreateAlert(message ?? string.Empty, dialog.Title ?? string.Empty,
                dialog.ConfirmButtonText ?? string.Empty, dialog.CancelButtonText ?? string.Empty, dialog.Icon ?? string.Empty);
            shown.TrySetResult(confirmed);
        }
        catch (Exception exception)
        {
            shown.TrySetException(exception);
        }
        finally
        {
            lock (_gate)
            {
                if (_currentDialog == shown)
                {
                    _currentDialog = null;
                }
            }
        }
    }
}
