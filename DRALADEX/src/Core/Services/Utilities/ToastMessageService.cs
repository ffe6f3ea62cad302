using Color = System.Drawing.Color;
using Component.Consent;
using Component.Consent.ViewModels;
using Component.Contracts;

namespace DRALADEX.Core.Services.Utilities;

/// <summary>
/// Shows the components' toast messages as the consent component's toast popup, which closes itself
/// after the message's time.
/// </summary>
public class ToastMessageService(IPopupNavigationService popupNavigationService) : IToastMessageService
{
    /// <inheritdoc />
    public Task ShowToastMessage(string message, Color background, Color textColor, double durationMs)
    {
        var toast = new ToastMessageViewModel(popupNavigationService, message, background, textColor, durationMs);
        return popupNavigationService.ShowPopupAsync(ViewPaths.ToastMessage, toast);
    }
}
