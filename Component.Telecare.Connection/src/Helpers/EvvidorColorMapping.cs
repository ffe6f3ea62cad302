using Color = System.Drawing.Color;
using Component.Branding.Abstractions.ColorPalette;

namespace Component.Telecare.Connection.Helpers;

/// <summary>
/// The Evvidor brand's connection colours: dark primary buttons.
/// </summary>
public class EvvidorColorMapping(IColorPalette colorPalette) : DefaultColorMapping(colorPalette)
{
    public override Color ButtonStyles_PrimaryButtonStyle_BackgroundColor => colorPalette.NeutralPalette.NeutralBlack;
    public override Color ButtonStyles_SecondaryButtonStyle_TextColor => colorPalette.NeutralPalette.NeutralBlack;
}
