using System.Drawing;

namespace Component.Branding.Abstractions.ColorPalette
{
    /// <summary>
    /// Black, white and the greys between.
    /// </summary>
    public class NeutralPalette
    {
        public Color NeutralBlack { get; init; }

        public Color NeutralWhite { get; init; }

        public Color NeutralBase { get; init; }

        public Color NeutralDark { get; init; }

        public Color NeutralLight { get; init; }

        public Color NeutralLighter { get; init; }

        public Color NeutralLightest { get; init; }

        /// <summary>
        /// Half-transparent black, e.g. behind popups.
        /// </summary>
        public Color OpacityBlackMedium { get; init; }
    }
}
