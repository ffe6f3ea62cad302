/*
 * Returns a SkiaSharp typeface chosen per character, for fallback text rendering.
 */
using SkiaSharp;

namespace Component.Wellbeing.ActiveHealth.Interfaces
{
    public interface IFallbackFontProvider
    {
        SKTypeface ProvideFallbackFont(char character);
    }
}
