using Component.Contracts.Models;
using Mopups.Pages;

namespace Component.Core.MAUI.Models;

/// <summary>
/// Converts between Mopups popup pages and contract popup pages.
/// </summary>
public static class PopupPageExtensions
{
    /// <summary>
    /// The Mopups page behind the contract page.
    /// </summary>
    public static PopupPage ToRgPopupPage(this IPopupPage popupPage)
    {
        return popupPage is PopupPageAdapter adapter ? adapter.Page : (PopupPage)popupPage;
    }

    /// <summary>
    /// The contract page for the Mopups page.
    /// </summary>
    public static IPopupPage FromRgPopupPage(this PopupPage popupPage)
    {
        return popupPage as IPopupPage ?? new PopupPageAdapter(popupPage);
    }
}
