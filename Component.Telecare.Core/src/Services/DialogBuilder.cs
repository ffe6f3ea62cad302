using Component.Telecare.Core.Abstractions;
using Component.Telecare.Core.Abstractions.Models;

namespace Component.Telecare.Core.Services;

/// <summary>
/// Builds a <see cref="Dialog"/>; each call sets one part and returns the builder.
/// </summary>
public class DialogBuilder : IDialogBuilder
{
    private readonly Dialog _dialog = new();

    public IDialogBuilder WithTitle(string title) => Set(() => _dialog.Title = title);

    public IDialogBuilder WithMessage(string message) => Set(() => _dialog.Message = message);

    public IDialogBuilder WithSecondMessage(string secondMessage) => Set(() => _dialog.SecondMessage = secondMessage);

    public IDialogBuilder WithPopup(PopupType popupType) => Set(() => _dialog.PopupType = popupType);

    public IDialogBuilder WithConfirmButtonText(string confirmButtonText) => Set(() => _dialog.ConfirmButtonText = confirmButtonText);

    public IDialogBuilder WithCancelButtonText(string cancelButtonText) => Set(() => _dialog.CancelButtonText = cancelButtonText);

    public IDialogBuilder WithFontFamilyAndIcon(string fontFamily, string icon) => Set(() =>
    {
        _dialog.FontFamily = fontFamily;
        _dialog.Icon = icon;
    });

    public IDialogBuilder WithFontColor(System.Drawing.Color fontColor) => Set(() => _dialog.FontColor = fontColor);

    public Dialog Build() => _dialog;

    private DialogBuilder Set(Action set)
    {
        set();
        return this;
    }
}
