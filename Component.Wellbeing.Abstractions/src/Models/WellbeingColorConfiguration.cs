using System.Drawing;

namespace Component.Wellbeing.Abstractions.Models
{
    /// <summary>
    /// Every property is settable and a Color left unset stays Color.Empty, so consumers see an
    /// empty colour rather than an error.
    /// </summary>
    public class WellbeingColorConfiguration
    {
        /// <summary>
        /// Get or Set the instance current theme.
        /// </summary>
        public Theme Theme { get; set; }

        // Primary theme color that is used by applications headers and highlighted UI items.
        public Color PrimaryColor { get; set; }

        // secondary theme color that is used for data graphics.
        public Color SecondaryColor { get; set; }

        // Data color.
        public Color PrimaryStepsColor { get; set; }

        /// <summary>
        /// Paired with SecondaryActivityColor below as the two activity data colours.
        /// </summary>
        public Color PrimaryActivityColor { get; set; }

        public Color SecondaryActivityColor { get; set; }

        // Data color.
        public Color PrimaryWearTimeColor { get; set; }

        // Data color.
        public Color PrimaryConversationsColor { get; set; }

        // Theme primary Text Color.
        public Color PrimaryTextColor { get; set; }

        // Theme secondary Text Color.
        public Color SecondaryTextColor { get; set; }

        // Announcement cards information color.
        public Color InformationBannerColor { get; set; }

        // Announcement cards warning color.
        public Color WarningBannerColor { get; set; }

        // Shade colors, numbered from 0 upwards.
        public Color ShadeColor0 { get; set; }

        /// <summary>
        /// Variant of ShadeColor0 for 50 percent opacity; the alpha is whatever the assigned Color
        /// carries, nothing derives it here.
        /// </summary>
        public Color ShadeColor0Opacity50 { get; set; }

        /// <summary>
        /// Same as above for 90 percent; ShadeColor1 to ShadeColor6 continue the numbered shades
        /// without opacity variants.
        /// </summary>
        public Color ShadeColor0Opacity90 { get; set; }
        public Color ShadeColor1 { get; set; }
        public Color ShadeColor2 { get; set; }
        public Color ShadeColor3 { get; set; }
        public Color ShadeColor4 { get; set; }
        public Color ShadeColor5 { get; set; }
        public Color ShadeColor6 { get; set; }
    }
}
