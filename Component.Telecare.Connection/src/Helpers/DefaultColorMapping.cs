using Color = System.Drawing.Color;
using Component.Branding.Abstractions.ColorPalette;

namespace Component.Telecare.Connection.Helpers;

/// <summary>
/// The connection page colours taken from the brand's palette.
/// </summary>
public class DefaultColorMapping(IColorPalette colorPalette) : IColorMapping
{
    public Color ButtonStyles_ControlEventsColor => colorPalette.BrandPalette.PrimaryBase;
    public Color ButtonStyles_DisabledButtonTextColor => colorPalette.NeutralPalette.NeutralLight;
    public Color ButtonStyles_HeaderBackgroundColorStyle => colorPalette.NeutralPalette.NeutralLightest;
    public virtual Color ButtonStyles_PrimaryButtonStyle_BackgroundColor => colorPalette.BrandPalette.PrimaryBase;
    public Color ButtonStyles_PrimaryButtonStyle_TextColor => colorPalette.NeutralPalette.NeutralWhite;
    public virtual Color ButtonStyles_SecondaryButtonStyle_TextColor => colorPalette.BrandPalette.PrimaryBase;
    public Color CodeEntryPage_BackgroundColor => colorPalette.NeutralPalette.NeutralWhite;
    public Color CodeEntryPage_InputColor => colorPalette.NeutralPalette.NeutralBlack;
    public Color EnvironmentPage_TelecareCodeSetupBackendTypeColor => colorPalette.NeutralPalette.NeutralBlack;
    public Color PracticeInfoPage_BackgroundColor => colorPalette.NeutralPalette.NeutralWhite;
    public Color PracticeInfoPage_HcpActiveIconColor => colorPalette.StatusPalette.SuccessBase;
    public Color PracticeInfoPage_HcpNameColor => colorPalette.NeutralPalette.NeutralBlack;
    public Color PracticeInfoPage_PracticeCityColor => colorPalette.NeutralPalette.NeutralDark;
    public Color PracticeInfoPage_PracticeLocationColor => colorPalette.BrandPalette.PrimaryBase;
    public Color PracticeInfoPage_PracticeNameColor => colorPalette.NeutralPalette.NeutralDark;
    public Color PracticeInfoPage_PracticeStreetColor => colorPalette.NeutralPalette.NeutralDark;
    public Color TelecareSetupPageBackgroundColor => colorPalette.NeutralPalette.NeutralWhite;
    public Color TelecareSetupPage_ContinueCancelButtonColor => colorPalette.NeutralPalette.NeutralWhite;
    public Color TelecareSetupPage_FeatureDescriptionLabelColor => colorPalette.NeutralPalette.NeutralDark;
    public Color TelecareSetupPage_FeaturelabelColor => colorPalette.BrandPalette.PrimaryBase;
    public Color TelecareSetupPage_HcpIconColor => colorPalette.BrandPalette.PrimaryBase;
    public Color TelecareSetupPage_HeaderLabelColor => colorPalette.NeutralPalette.NeutralBlack;
    public Color TelecareSetupPage_TextColor => colorPalette.NeutralPalette.NeutralDark;
    public Color TelecareSetupPage_labelColor => colorPalette.NeutralPalette.NeutralBlack;
}
