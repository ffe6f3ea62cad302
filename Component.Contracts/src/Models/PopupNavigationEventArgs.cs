using System;

namespace Component.Contracts.Models
{
    /// <summary>
    /// A popup pushed or popped.
    /// </summary>
    public class PopupNavigationEventArgs : EventArgs
    {
        public PopupNavigationEventArgs(IPopupPage page, bool isAnimated)
        {
            Page = page;
            IsAnimated = isAnimated;
        }

        public IPopupPage Page { get; }

        public bool IsAnimated { get; }
    }
}
