using System.Drawing;
using Component.Contracts.Models;

namespace Component.Onboarding
{
    /// <summary>
    /// Colours of the onboarding pages.
    /// </summary>
    public static class ColorKeys
    {
        private const string ComponentName = "Onboarding";

        /// <summary>
        /// Colour of buttons and highlights.
        /// </summary>
        public static ColorKey AccentColor => new(ComponentName, nameof(AccentColor), Color.FromArgb(0, 135, 255));

        /// <summary>
        /// Page background.
        /// </summary>
        public static ColorKey BackgroundColor => new(ComponentName, nameof(BackgroundColor), Color.FromArgb(255, 255, 255));

        /// <summary>
        /// Text colour.
        /// </summary>
        public static ColorKey TextColor => new(ComponentName, nameof(TextColor), Color.FromArgb(0, 0, 0));
    }
}
