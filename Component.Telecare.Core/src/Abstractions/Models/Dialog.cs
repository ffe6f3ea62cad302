namespace Component.Telecare.Core.Abstractions.Models;

/// <summary>
/// The texts and kind of one dialog.
/// </summary>
public class Dialog
{
    public string Title { get; set; }

    public string Message { get; set; }

    public string SecondMessage { get; set; }

    public PopupType PopupType { get; set; }

    public string ConfirmButtonText { get; set; }

    public string CancelButtonText { get; set; }

    public string FontFamily { get; set; }

    public string Icon { get; set; }

    public System.Drawing.Color FontColor { get; set; }
}
