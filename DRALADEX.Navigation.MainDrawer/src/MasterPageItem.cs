/*
 * A bindable entry for a navigation drawer menu. Each settable property goes through the base
 * class's SetProperty. Selecting the item swaps its shown icon between the selected and unselected
 * sources. Setting badge text also updates a stored copy of the derived badge visibility. The
 * constructor fills in icons, title, colour and popup flag, and an optional custom navigation
 * action is reported by HasCustomNavigation.
 */
using System;
using Microsoft.Maui.Graphics;
using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Navigation.MainDrawer
{
    public class MasterPageItem : PropertyChangedHandlerBase
    {
        private string _titleKey = string.Empty;
        private string _title = string.Empty;
        private Color _textColor = Colors.White;
        private string _automationId;
        private string _iconSource;
        private bool _isSelected;
        private bool _isPopup;
        private string _BadgeText = string.Empty;
        private bool _badgeVisible;
        private Color _badgeBackgroundColor = Colors.White;
        private Color _badgeForegroundColor = Color.FromArgb("#FFD60925");

        public string TitleKey
        {
            get { return _titleKey; }
            set
            {
                SetProperty(ref _titleKey, value, nameof(TitleKey));
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                SetProperty(ref _title, value, nameof(Title));
            }
        }

        public Color TextColor
        {
            get { return _textColor; }
            set
            {
                SetProperty(ref _textColor, value, nameof(TextColor));
            }
        }

        /// <summary>
        /// A plain auto-property, so reassigning it goes through no SetProperty call, unlike the
        /// neighbouring properties.
        /// </summary>
        public PropertyChangedHandlerBase ViewModel { get; set; }

        public string AutomationId
        {
            get { return _automationId; }
            set { SetProperty(ref _automationId, value, nameof(AutomationId)); }
        }

        public string IconSource
        {
            get { return _iconSource; }
            set { SetProperty(ref _iconSource, value, nameof(IconSource)); }
        }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The icon is swapped only when SetProperty reports a change, so assigning the
                // value the item already has leaves IconSource as it is.
                if (SetProperty(ref _isSelected, value, nameof(IsSelected)))
                {
                    HandleSelectedChanged();
                }
            }
        }
        public bool IsPopup
        {
            get { return _isPopup; }
            set { SetProperty(ref _isPopup, value, nameof(IsPopup)); }
        }

        public Action PerformCustomNavigation { get; set; }

        /// <summary>
        /// True whenever a navigation action was passed in, even one that does nothing.
        /// </summary>
        public bool HasCustomNavigation { get { return PerformCustomNavigation != null; } }

        private void HandleSelectedChanged()
        {
            // For example, after IsSelected becomes true IconSource takes SelectedIconSource. If
            // that source was never set, IconSource becomes null.
            var selectedImageSource = IsSelected ? SelectedIconSource : UnselectedIconSource;
            IconSource = selectedImageSource;
        }

        public string UnselectedIconSource { get; set; }
        public string SelectedIconSource { get; set; }
        public string BadgeText
        {
            get { return _BadgeText; }
            set
            {
                SetProperty(ref _BadgeText, value, nameof(BadgeText));
                // BadgeVisible is computed from the text just stored, and the result is copied
                // into _badgeVisible so SetProperty can compare it with the previous result. For
                // example, going from "" to "3" turns it from false to true.
                SetProperty(ref _badgeVisible, BadgeVisible, nameof(BadgeVisible));
            }
        }

        /// <summary>
        /// Any non-empty text counts, including a lone space. Null and "" both hide the badge.
        /// </summary>
        public bool BadgeVisible { get { return BadgeText != null && BadgeText.Length > 0; } }

        public Color BadgeBackgroundColor
        {
            get { return _badgeBackgroundColor; }
            set { SetProperty(ref _badgeBackgroundColor, value, nameof(BadgeBackgroundColor)); }
        }
        public Color BadgeForegroundColor
        {
            get { return _badgeForegroundColor; }
            set { SetProperty(ref _badgeForegroundColor, value, nameof(BadgeForegroundColor)); }
        }

        public MasterPageItem(PropertyChangedHandlerBase viewModel, string imageSource, string selectedImageSource, string itemTitle, bool isPopup, Color textColor, Action performCustomNavigation)
        {
            this.ViewModel = viewModel;
            // The item starts with the unselected image because IsSelected begins false and this
            // constructor never sets it.
            IconSource = imageSource;
            UnselectedIconSource = imageSource;
            SelectedIconSource = selectedImageSource;
            Title = itemTitle;
            TextColor = textColor;
            IsPopup = isPopup;
            this.PerformCustomNavigation = performCustomNavigation;
        }
    }
}
