namespace Component.Telecare.Core.Abstractions;

/// <summary>
/// The kind of dialog, which decides its icon and buttons.
/// </summary>
public enum PopupType
{
    Info,
    OneButton,
    TwoButtons,
    Success,
    FailureWithDismiss,
    Error,
    ActionAndDecline,
    DismissAndCancel,
    Cancel
}
