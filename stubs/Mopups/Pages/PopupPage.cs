// Stand-in for the Mopups package (popup pages over MAUI; not served by the registry).
namespace Mopups.Pages
{
    /// <summary>
    /// A page shown above the navigation stack as a popup.
    /// </summary>
    public class PopupPage : ContentPage
    {
        /// <summary>
        /// Whether a tap on the background beside the popup closes it.
        /// </summary>
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;
    }
}
