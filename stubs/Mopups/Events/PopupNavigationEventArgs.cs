// Stand-in for the Mopups package (popup pages over MAUI; not served by the registry).
using Mopups.Pages;

namespace Mopups.Events
{
    /// <summary>
    /// A popup pushed or popped.
    /// </summary>
    public class PopupNavigationEventArgs : EventArgs
    {
        public PopupNavigationEventArgs(PopupPage page, bool isAnimated)
        {
            Page = page;
            IsAnimated = isAnimated;
        }

        public PopupPage Page { get; }

        public bool IsAnimated { get; }
    }
}
