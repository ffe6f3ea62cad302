using Component.Branding.Abstractions.ColorPalette;
using Color = System.Drawing.Color;

namespace Component.Telecare.Chat.Helper;

/// <summary>
/// Maps the chat's colour slots onto the brand's palette.
/// </summary>
public class DefaultColorMapping : IColorMapping
{
    private readonly IColorPalette _colorPalette;

    public DefaultColorMapping(IColorPalette colorPalette)
    {
        _colorPalette = colorPalette;
    }

    public Color AddressLabel_TextColor => _colorPalette.NeutralPalette.NeutralBlack;

    public Color AudiologistInfoView_BackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

    public Color AudiologistView_BackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

    public Color ChatView_BackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

    public Color ClockIcon_ForegroundColor => _colorPalette.BrandPalette.PrimaryBase;

    public Color HcpInfoFrame_BackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

    public Color HcpInfoLabel_TextColor => _colorPalette.BrandPalette.PrimaryBase;

    public Color HcpInfoLayout_BackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

    public Color LocationIcon_ForegroundColor => _colorPalette.BrandPalette.PrimaryBase;

    public Color MailAddressLabel_TextColor => _colorPalette.NeutralPalette.NeutralBlack;

    public Color MailIcon_ForegroundColor => _colorPalette.BrandPalette.PrimaryBase;

    public Color OpeningHoursLabel_TextColor => _colorPalette.NeutralPalette.NeutralBlack;

    public Color OpeningHours_BackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

    public Color PhoneIcon_ForegroundColor => _colorPalette.BrandPalette.PrimaryBase;

    public Color PhoneNumberLabel_TextColor => _colorPalette.NeutralPalette.NeutralBlack;

    public Color Separator_ForegroundColor => _colorPalette.NeutralPalette.NeutralLighter;

    public Color TodayBackgroundFrameHighlighted_BackgroundColor => _colorPalette.NeutralPalette.NeutralLighter;

    public Color TodayBackgroundFrameHighlighted_BorderColor => _colorPalette.NeutralPalette.NeutralLight;

    public Color TodayBackgroundFrame_BackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

    public Color TodayBackgroundFrame_BorderColor => _colorPalette.NeutralPalette.NeutralLight;

    public Color TodayBackgroundStackLayoutHighlighted_BackgroundColor => _colorPalette.NeutralPalette.NeutralLighter;

    public Color TodayBackgroundStackLayout_BackgroundColor => _colorPalette.NeutralPalette.NeutralWhite;

    public Color TodayLabel_TextColor => _colorPalette.NeutralPalette.NeutralBlack;

    public Color WebsiteIcon_ForegroundColor => _colorPalette.BrandPalette.PrimaryBase;

    public Color WebsiteUrlLabel_TextColor => _colorPalette.NeutralPalette.NeutralBlack;

    public Color FourBandEqConfirmationIconColor => _colorPalette.BrandPalette.PrimaryBase;

    public Color FourBandEqSuccessIconColor => _colorPalette.StatusPalette.SuccessBase;
}
