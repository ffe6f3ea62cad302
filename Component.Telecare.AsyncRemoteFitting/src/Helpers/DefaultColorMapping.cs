/*
 * Maps each named colour role of the async remote fitting screens to an entry of the injected
 * palette. Each property reads the palette when it is read, not at construction. Most roles use
 * the neutral palette. Only the primary button background uses the brand palette. Only the
 * hearing-aid not-connected and updated indicators use the status palette's error and success
 * colours. Several roles share one entry: header backgrounds, page separators and the connected
 * indicator all resolve to NeutralLighter.
 */
using System.Diagnostics.CodeAnalysis;
using Component.Branding.Abstractions;
using Component.Branding.Abstractions.ColorPalette;
using Color = System.Drawing.Color;

namespace Component.Telecare.AsyncRemoteFitting.Helpers;

[ExcludeFromCodeCoverage]
public class DefaultColorMapping : IColorMapping, IComponentColorMapping
{
    private readonly IColorPalette _colorPalette;

    /// <summary>
    /// The palette is not null-checked here, so a null palette fails only when a colour property is
    /// first read.
    /// </summary>
    public DefaultColorMapping(IColorPalette colorPalette)
    {
        _colorPalette = colorPalette;
    }

    public Color PrimaryContentColor => _colorPalette.NeutralPalette.NeutralBlack;

    public Color PageBackgroundColor => _colorPalette.NeutralPalette.NeutralLightest;

    public Color UpdateHeaderBackgroundColor => _colorPalette.NeutralPalette.NeutralLighter;

    public Color ButtonStyles_DisabledButtonTextColor => _colorPalette.NeutralPalette.NeutralWhite;

    public Color ButtonStyles_PrimaryButtonStyle_BackgroundColor => _colorPalette.BrandPalette.PrimaryBase;

    public Color ButtonStyles_PrimaryButtonStyle_TextColor => _colorPalette.NeutralPalette.NeutralWhite;

    public Color ButtonStyles_SecondaryButtonStyle_TextColor => _colorPalette.NeutralPalette.NeutralBlack;

    public Color LabelStyles_HeaderLabelStyle_TextColor => _colorPalette.NeutralPalette.NeutralBlack;

    public Color HeaderStyles_HeaderBackgroundColorStyle => _colorPalette.NeutralPalette.NeutralLighter;

    public Color ButtonStyles_HeaderBackgroundColorStyle => _colorPalette.NeutralPalette.NeutralLighter;

    public Color ButtonStyles_ControlEventsColor => _colorPalette.NeutralPalette.NeutralBase;

    public Color UpdateAvailablePageItemsSeparatorColor => _colorPalette.NeutralPalette.NeutralLighter;

    public Color RemoteTuningHiConnectedColor => _colorPalette.NeutralPalette.NeutralLighter;

    public Color RemoteTuningHiNotConnectedColor => _colorPalette.StatusPalette.ErrorBase;

    public Color RemoteTuningHiUpdatedColor => _colorPalette.StatusPalette.SuccessBase;

    public Color RemoteTuningStatusSeparatorColor => _colorPalette.NeutralPalette.NeutralLighter;

    public Color RemoteTuningDashColor => _colorPalette.NeutralPalette.NeutralBlack;

    public Color HearingAidColor => _colorPalette.NeutralPalette.NeutralBase;

    public Color HearingAidBorderBackgroundColor => _colorPalette.NeutralPalette.NeutralLightest;

    public Color InfoIconColor => _colorPalette.NeutralPalette.NeutralDark;

    public Color WarningIconColor => _colorPalette.NeutralPalette.NeutralLight;

    public Color PopupBackgroundOpacityColor => _colorPalette.NeutralPalette.OpacityBlackMedium;
}
