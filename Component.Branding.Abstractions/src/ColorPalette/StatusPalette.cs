using System.Drawing;

namespace Component.Branding.Abstractions.ColorPalette
{
    /// <summary>
    /// Error and success colours.
    /// </summary>
    public class StatusPalette
    {
        public Color ErrorBase { get; init; }

        public Color SuccessBase { get; init; }
    }
}
