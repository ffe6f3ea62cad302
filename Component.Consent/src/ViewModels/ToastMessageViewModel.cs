using System.Drawing;
using Component.Command;
using Component.Contracts;
using Component.Contracts.Commands;

namespace Component.Consent.ViewModels;

/// <summary>
/// A toast: its message and colours, shown for <see cref="Duration"/> milliseconds and then closed.
/// </summary>
public class ToastMessageViewModel
{
    public ToastMessageViewModel(IPopupNavigationService popupNavigationService, string messageText, Color backgroundColor, Color textColor, double duration)
    {
        MessageText = messageText;
        BackgroundColor = backgroundColor;
        TextColor = textColor;
        Duration = duration;
        CloseTappedCommand = new AsyncCommand<int>(_ => popupNavigationService.RemovePopupAsync());
    }

    public string MessageText { get; }

    public Color BackgroundColor { get; }

    public Color TextColor { get; }

    public double Duration { get; }

    /// <summary>
    /// Its parameter identifies the toast being closed.
    /// </summary>
    public IAsyncCommand<int> CloseTappedCommand { get; }
}
