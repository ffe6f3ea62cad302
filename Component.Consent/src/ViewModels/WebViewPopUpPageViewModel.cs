using Component.Command;
using Component.Contracts;
using Component.Contracts.Commands;

namespace Component.Consent.ViewModels;

/// <summary>
/// A web page shown in a popup, as a link in a legal text opens it.
/// </summary>
public class WebViewPopUpPageViewModel
{
    public WebViewPopUpPageViewModel(IPopupNavigationService popupNavigationService)
    {
        CancelCommand = new AsyncCommand(_ => popupNavigationService.RemovePopupAsync());
    }

    public string Url { get; set; }

    public IAsyncCommand CancelCommand { get; }
}
