using Component.Branding.Abstractions.ColorPalette;

namespace Component.Telecare.Chat.Helper;

/// <summary>
/// The Evvidor brand's chat colours, taken from its palette the same way as every other brand's.
/// </summary>
public class EvvidorColorMapping : DefaultColorMapping
{
    public EvvidorColorMapping(IColorPalette colorPalette) : base(colorPalette)
    {
    }
}
