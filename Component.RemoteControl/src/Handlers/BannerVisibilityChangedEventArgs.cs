/*
 * Carries banner state for a visibility event: whether it is shown, plus, when it offers choices,
 * its message, the two button texts and the callbacks to run for cancel and confirm.
 */
using System;

namespace Component.RemoteControl.Handlers;

public class BannerVisibilityChangedEventArgs : EventArgs
{
    public bool IsVisible { get; private set; }
    public string? Message { get; private set; }
    public string? CancelText { get; private set; }
    public string? ConfirmText { get; private set; }
    public Action? CancelAction { get; private set; }
    public Action? ConfirmAction { get; private set; }

    /// <summary>
    /// Short form, typically for hiding. Message, texts and actions stay null, so handlers must
    /// cope with null values.
    /// </summary>
    public BannerVisibilityChangedEventArgs(bool isVisible)
    {
        IsVisible = isVisible;
    }

    public BannerVisibilityChangedEventArgs(bool isVisible, string? message, string? cancelText, string? confirmText, Action? cancelAction, Action? confirmAction)
    {
        IsVisible = isVisible;
        Message = message;
        CancelText = cancelText;
        ConfirmText = confirmText;
        CancelAction = cancelAction;
        ConfirmAction = confirmAction;
    }
}
