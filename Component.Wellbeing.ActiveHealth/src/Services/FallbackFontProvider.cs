/*
 * Asks SkiaSharp's default font manager for a typeface that can render the given character.
 */
using Component.Wellbeing.ActiveHealth.Interfaces;
using SkiaSharp;

namespace Component.Wellbeing.ActiveHealth.Services;

public class FallbackFontProvider : IFallbackFontProvider
{
    public SKTypeface ProvideFallbackFont(char character)
    {
        return SKFontManager.Default.MatchCharacter(character);
    }
}
