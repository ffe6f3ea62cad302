using Component.Branding.Abstractions.ColorPalette;

namespace Component.Telecare.AsyncRemoteFitting.Helpers;

/// <summary>
/// The Evvidor brand's remote fitting colours, taken from its palette the same way as every other
/// brand's.
/// </summary>
public class EvvidorColorMapping : DefaultColorMapping
{
    public EvvidorColorMapping(IColorPalette colorPalette) : base(colorPalette)
    {
    }
}
