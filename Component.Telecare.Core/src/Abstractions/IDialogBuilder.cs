using Component.Telecare.Core.Abstractions.Models;

namespace Component.Telecare.Core.Abstractions;

/// <summary>
/// Sets the parts of a dialog step by step.
/// </summary>
public interface IDialogBuilder
{
    IDialogBuilder WithTitle(string title);

    IDialogBuilder WithMessage(string message);

    IDialogBuilder WithSecondMessage(string secondMessage);

    IDialogBuilder WithPopup(PopupType popupType);

    IDialogBuilder WithConfirmButtonText(string confirmButtonText);

    IDialogBuilder WithCancelButtonText(string cancelButtonText);

    /// <summary>
    /// The icon: a glyph of the font.
    /// </summary>
    IDialogBuilder WithFontFamilyAndIcon(string fontFamily, string icon);

    IDialogBuilder WithFontColor(System.Drawing.Color fontColor);

    /// <summary>
    /// The dialog with every part set so far.
    /// </summary>
    Dialog Build();
}
